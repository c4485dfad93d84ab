/*
 * Starts Host.exe under Mono as separate processes and checks what a start does with the command
 * structure, the saved layout and the stored layout item count. Each start gets its own data and
 * settings folders through environment variables. Session polls the message log for a new line of
 * item counts plus an optional extra condition, then kills the process. The tests therefore see
 * only what a start writes while it runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace BarKeeper.Tests
{
    /// <summary>Starts of the program itself, each a process of its own, as the README starts it.</summary>
    public class NextStartTests
    {
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Group 1 is the item count of this start; group 2 is the count the previous start stored.
        /// </summary>
        private const string Counts = @"This session created layout items: (\d+), Previous session created layout items: (\d+)";

        private static Process Start(string bin, string folder)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(bin, "Host.exe") + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardError = true;
            start.RedirectStandardOutput = true;
            // Pointing user data and XDG_DATA_HOME under the test folder keeps each run's
            // Messages.log, SessionLayout.xml and user.config inside that folder, where the tests
            // read them.
            start.EnvironmentVariables["BARKEEPER_USER_DATA"] = Path.Combine(folder, "data");
            start.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(folder, "settings");
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(start);
        }

        /// <summary>Runs a start until its trace of the layout item counts is written (and the check has run), then ends it.</summary>
        private static Match Session(string folder, Func<bool> done = null)
        {
            string log = Path.Combine(folder, "data", "Messages.log");
            // Counts the matches already in the log, so only the trace written by this start is
            // returned.
            int before = File.Exists(log) ? Regex.Matches(File.ReadAllText(log), Counts).Count : 0;
            using (Process process = Start(Bin, folder))
            {
                try
                {
                    // Polls every 100 ms up to 600 times, about a minute in all.
                    for (int i = 0; i < 600; i++)
                    {
                        MatchCollection counts = File.Exists(log) ? Regex.Matches(File.ReadAllText(log), Counts) : null;
                        if (counts != null && counts.Count > before && (done == null || done()))
                        {
                            // counts[before] is the first trace line written by this start.
                            return counts[before];
                        }
                        if (process.HasExited)
                        {
                            throw new InvalidOperationException("The start ended: " + process.StandardError.ReadToEnd());
                        }
                        Thread.Sleep(100);
                    }
                    throw new TimeoutException("The start wrote no layout item counts.");
                }
                finally
                {
                    // Kills the start if it is still running and waits for it to end before the
                    // caller goes on.
                    if (!process.HasExited)
                    {
                        process.Kill();
                    }
                    process.WaitForExit();
                }
            }
        }

        [Fact]
        public void AnInvalidCommandStructureIsRefused()
        {
            string bin = Directory.CreateDirectory(Path.Combine(App.Root, "invalid", "bin")).FullName;
            // Copies the binaries to a folder of their own so the edited CommandStructure.xml
            // affects only this start.
            foreach (string file in Directory.GetFiles(Bin).Where(f => f.EndsWith(".dll") || f.EndsWith(".exe")))
            {
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
            }
            string structure = File.ReadAllText(Path.Combine(Bin, "CommandStructure.xml"));
            // Adds an unknown element as the first child of MenuItems. The start must then exit
            // non-zero within 60 seconds and name CommandStructureInvalidException on standard
            // error.
            File.WriteAllText(Path.Combine(bin, "CommandStructure.xml"), structure.Replace("<MenuItems>", "<MenuItems><Unknown />"));
            using (Process process = Start(bin, Path.Combine(App.Root, "invalid")))
            {
                string errors = process.StandardError.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                Assert.NotEqual(0, process.ExitCode);
                Assert.Contains("CommandStructureInvalidException", errors);
            }
        }

        [Fact]
        public void TheSavedLayoutIsRestoredAtTheNextStartOnlyWhenTheItemCountMatches()
        {
            string folder = Path.Combine(App.Root, "next");
            string layout = Path.Combine(folder, "data", "SessionLayout.xml");
            string log = Path.Combine(folder, "data", "Messages.log");

            Match first = Session(folder);
            // The first start in the folder must report a stored previous count of 0.
            Assert.Equal("0", first.Groups[2].Value);
            string items = first.Groups[1].Value;

            File.WriteAllText(layout, "<Layout Version=\"\"><Bar Key=\"1\" Visible=\"False\" DockStyle=\"Bottom\" DockCol=\"0\" /></Layout>");
            // Both counts must equal the first start's count. The wait also lasts until a backup
            // copy of the layout file appears, and no "not valid XML" line may be logged for the
            // hand-written layout.
            Match second = Session(folder, () => File.Exists(layout + ".copy"));
            Assert.Equal(items, second.Groups[2].Value);
            Assert.Equal(items, second.Groups[1].Value);
            Assert.DoesNotContain("is not valid XML", File.ReadAllText(log));

            File.Delete(layout + ".copy");
            // A truncated layout must be logged as not valid XML.
            File.WriteAllText(layout, "<Layout");
            Session(folder, () => File.ReadAllText(log).Contains("is not valid XML"));

            string settings = Directory.GetFiles(Path.Combine(folder, "settings"), "user.config", SearchOption.AllDirectories).Single();
            // Changes the stored count to 1 in user.config, so it no longer matches this start's
            // item count.
            File.WriteAllText(settings, File.ReadAllText(settings).Replace("<value>" + items + "</value>", "<value>1</value>"));
            Match mismatch = Session(folder, () => File.ReadAllText(log).Contains("91-100-1050"));
            Assert.Equal("1", mismatch.Groups[2].Value);
            // A single "not valid XML" line overall means the fourth start, with its mismatched
            // count, logged no parse failure.
            Assert.Equal(1, Regex.Matches(File.ReadAllText(log), "is not valid XML").Count);
        }
    }
}
