/*
 * Hosts one running BarKeeper component for a whole xUnit test collection and gives the tests ways
 * to drive it. The constructor points the user data and settings folders at a fresh temp folder,
 * then blocks until the UI thread reports either the main window or a failed start. Helpers that
 * touch controls go through Ui, which marshals to that thread with Invoke and waits; Menu and
 * CloseMenus expect to be called there already. The static helpers read what the run leaves on
 * disk, the message log and user.config, and reach private static fields of the part by
 * reflection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using BarKeeper.Interfaces;
using torneTec.SystemDesk.Components;
using Xunit;

namespace BarKeeper.Tests
{
    /// <summary>
    /// Starts the component once, as the start does, on a thread of its own that runs the main
    /// window; the tests act on the window through Ui. Between PrepareToStart and StartupCompleted
    /// it does what other components of the application do: it offers custom tools and creates
    /// windows and status bar items.
    /// </summary>
    public sealed class App : IDisposable
    {
        /// <summary>
        /// Computed once per test process. The GUID in format N, 32 hex digits without hyphens,
        /// gives each run its own folder, and FullName is the absolute path of the folder just
        /// created.
        /// </summary>
        public static readonly string Root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "barkeeper-tests-" + Guid.NewGuid().ToString("N"))).FullName;
        public static readonly string DataDir = Path.Combine(Root, "data");
        public static readonly string SettingsDir = Path.Combine(Root, "settings");

        public BarKeeperComponent Component;
        public IBarKeeper BarKeeper;
        public MainForm Form;

        public App()
        {
            // EnvironmentManager.ApplicationUserData reads BARKEEPER_USER_DATA, so the message log
            // lands at DataDir/Messages.log, the file LogPath reads. Setting looks for user.config
            // below SettingsDir, the folder named by the next variable. Both are set before the
            // component exists.
            Environment.SetEnvironmentVariable("BARKEEPER_USER_DATA", DataDir);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", SettingsDir);
            // The UI thread writes failure and sets ready, so a start that throws ends the wait at
            // once rather than after the two-minute timeout.
            Exception failure = null;
            ManualResetEventSlim ready = new ManualResetEventSlim();
            Thread ui = new Thread(() =>
            {
                try
                {
                    Component = new BarKeeperComponent();
                    BarKeeper = Component.PpBarKeeper.BarKeeper;
                    // The handler is subscribed before InitializeComponents, so it is in place
                    // whichever start step raises the request.
                    BarKeeper.RequestCustomGuiCommands += OfferCustomTools;
                    Component.InitializeComponents();
                    Component.PrepareToStart();
                    BarKeeper.Windows.Create("Project Explorer", "Project Explorer", DockingState.ControlBarLeft, true);
                    BarKeeper.Windows.Create("MessageBrowserControlBar", "Messages", DockingState.ControlBarBottom, true);
                    BarKeeper.Windows.Create("Properties", "Properties", DockingState.Hidden, false);
                    BarKeeper.Windows.Create("Doc1", "Document 1", DockingState.MdiWindow, true);
                    BarKeeper.Statusbar.StatusBarItems.CreateOrGetTextStrip("Mode", 1, 80);
                    BarKeeper.Statusbar.StatusBarItems.CreateOrGetProgressBar("Progress", 2, 100, global::BarKeeper.Interfaces.Statusbar.ProgressBarTextMode.NoText);
                    Component.StartupCompleted();
                    // idle starts as null so the lambda can refer to itself and unsubscribe. It
                    // runs once, on the first idle after Run below has started the message loop,
                    // and Single throws unless exactly one MainForm is open.
                    EventHandler idle = null;
                    idle = (sender, e) =>
                    {
                        Application.Idle -= idle;
                        Form = Application.OpenForms.OfType<MainForm>().Single();
                        ready.Set();
                    };
                    Application.Idle += idle;
                    Component.PpRunnableAdmin.RunnableAdmin.Run();
                }
                catch (Exception e)
                {
                    failure = e;
                    ready.Set();
                }
            });
            // WinForms controls and their message loop need a single-threaded apartment. As a
            // background thread, ui cannot keep the test process alive if its loop never ends.
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Assert.True(ready.Wait(TimeSpan.FromMinutes(2)), "The main window did not open.");
            if (failure != null)
            {
                throw new InvalidOperationException("The start failed.", failure);
            }
        }

        private static void OfferCustomTools(object sender, CustomGuiCommandsEventArgs e)
        {
            // The two tools differ in Keys, F9 against "None". The set is added to the event's
            // collection under the key ViewControlbarsMenuItem.
            CustomToolSetConfig tools = new CustomToolSetConfig { ToolbarName = "ToolsToolbar", Prefix = "Tools_", Postfix = "_Command" };
            tools.GuiCommandConfigs.Add(new CustomGuiCommandConfig { Caption = "Notepad", ToolTip = "Notepad", Description = "Starts the editor.", Keys = "F9" });
            tools.GuiCommandConfigs.Add(new CustomGuiCommandConfig { Caption = "Calculator", ToolTip = "Calculator", Description = "Starts the calculator.", Keys = "None" });
            e.GuiCommandConfigurations.Add("ViewControlbarsMenuItem", tools);
        }

        /// <summary>Disposes the main window on its thread, which ends its message loop.</summary>
        public void Dispose()
        {
            Ui(() => Form.Dispose());
        }

        /// <summary>
        /// Invoke runs the action on the window's thread and blocks until it ends; an exception it
        /// throws comes back on the calling thread.
        /// </summary>
        public void Ui(Action action)
        {
            Form.Invoke(action);
        }

        public T Ui<T>(Func<T> function)
        {
            return (T)Form.Invoke(function);
        }

        /// <summary>The rendered menu entry at the path of captions (without the '&amp;'), its drop-downs opened.</summary>
        public ToolStripMenuItem Menu(params string[] path)
        {
            // This runs on the UI thread, as Click arranges through Ui. Each step opens the
            // previous entry's drop-down before searching it, so entries filled in while it opens
            // are present. The '&' is stripped from each text, so "&File" matches File, and the
            // first match wins.
            ToolStripItemCollection items = Form.MainMenuStrip.Items;
            ToolStripMenuItem item = null;
            foreach (string caption in path)
            {
                if (item != null)
                {
                    item.ShowDropDown();
                    items = item.DropDownItems;
                }
                item = items.OfType<ToolStripMenuItem>().FirstOrDefault(i => i.Text.Replace("&", "") == caption);
                Assert.True(item != null, "No menu entry " + string.Join(" > ", path));
            }
            return item;
        }

        /// <summary>Clicks the menu entry at the path as a user would, then closes the menus.</summary>
        public void Click(params string[] path)
        {
            Ui(() =>
            {
                ToolStripMenuItem item = Menu(path);
                Assert.True(item.Enabled, string.Join(" > ", path) + " is disabled");
                item.PerformClick();
                CloseMenus();
            });
        }

        public void CloseMenus()
        {
            foreach (ToolStripMenuItem top in Form.MainMenuStrip.Items.OfType<ToolStripMenuItem>())
            {
                top.HideDropDown();
            }
        }

        /// <summary>Raises an event of a rendered item as WinForms does for the user's action.</summary>
        public static void Raise(ToolStripItem item, string method)
        {
            // GetMethod finds only a non-public instance method of ToolStripItem with a single
            // match. An unknown name gives null, so Invoke throws NullReferenceException, and an
            // overloaded name throws AmbiguousMatchException.
            typeof(ToolStripItem).GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(item, new object[] { EventArgs.Empty });
        }

        public StatusStrip StatusStrip
        {
            get { return Form.Controls.OfType<StatusStrip>().Single(); }
        }

        public ToolStrip Toolbar(string caption)
        {
            // StatusStrip and MenuStrip derive from ToolStrip too, so the caption must match
            // exactly one of all the strips placed directly on the window.
            return Form.Controls.OfType<ToolStrip>().Single(s => s.Text.Replace("&", "") == caption);
        }

        /// <summary>Answers the message boxes that the action shows, in order.</summary>
        public void Answer(Action action, params DialogResult[] answers)
        {
            // The timer is created inside Ui, so it ticks on the UI thread and keeps ticking while
            // a modal loop runs there. Every 100 ms it gives the first open modal form other than
            // the main window the next answer, which closes that form. For example, Answer(action,
            // DialogResult.Yes, DialogResult.No) answers two forms in turn; if only one appears,
            // next ends at 1 and the final assertion fails.
            int next = 0;
            System.Windows.Forms.Timer timer = null;
            Ui(() =>
            {
                timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && !(f is MainForm));
                    if (box != null && next < answers.Length)
                    {
                        box.DialogResult = answers[next++];
                    }
                };
                timer.Start();
            });
            try
            {
                action();
            }
            finally
            {
                Ui(() => timer.Dispose());
            }
            Assert.Equal(answers.Length, next);
        }

        public static string Log
        {
            get { return File.Exists(LogPath) ? File.ReadAllText(LogPath) : ""; }
        }

        public static string LogPath
        {
            get { return Path.Combine(DataDir, "Messages.log"); }
        }

        /// <summary>A value of the user settings as saved.</summary>
        public static string Setting(string name)
        {
            // Searches every folder below SettingsDir. Single throws unless exactly one
            // user.config exists there and exactly one setting element carries the name.
            string file = Directory.GetFiles(SettingsDir, "user.config", SearchOption.AllDirectories).Single();
            return XDocument.Load(file).Descendants("setting").Single(s => (string)s.Attribute("name") == name).Element("value").Value;
        }

        /// <summary>Reads or writes a private static field of the part, as the host's automation would reach it.</summary>
        public static object PartField(string name, object value = null, bool set = false)
        {
            Type part = typeof(MainForm).Assembly.GetType("torneTec.SystemDesk.Components.BarKeeper.Internal.BarKeeperPart");
            System.Reflection.FieldInfo field = part.GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            // set is kept apart from value so that null can be written: PartField(name) reads, and
            // PartField(name, null, true) clears. The field's value is returned after any write.
            if (set)
            {
                field.SetValue(null, value);
            }
            return field.GetValue(null);
        }

        /// <summary>Runs an action that closes the main window and keeps it open; returns whether the BarKeeper cancelled the close.</summary>
        public bool? CloseKeepingTheWindow(Action close)
        {
            bool? cancelled = null;
            // Handlers added earlier run first, so this one reads e.Cancel as they left it, then
            // cancels so the window stays open. cancelled stays null if the close never reached
            // FormClosing.
            FormClosingEventHandler keepOpen = (sender, e) =>
            {
                cancelled = e.Cancel;
                e.Cancel = true;
            };
            Ui(() => Form.FormClosing += keepOpen);
            try
            {
                close();
            }
            finally
            {
                Ui(() => Form.FormClosing -= keepOpen);
            }
            return cancelled;
        }
    }

    /// <summary>
    /// Test classes marked with Collection("App") share the one App, built before their first test
    /// and disposed after the last; xUnit does not run the tests of one collection in parallel.
    /// </summary>
    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<App>
    {
    }
}
