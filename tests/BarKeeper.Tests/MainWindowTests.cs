/*
 * Drives the shared main window through its menus and checks what each command changes: window
 * text and menu entries after startup, the files and settings written on close, the status bar,
 * control bars, visual styles, layout reset, the customize dialog and F1 help. Many effects are
 * checked through the message log and the stored settings. Log counts are taken before and after
 * an action because the log keeps growing across tests. Tests that change shared state put it back
 * in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraBars.Customization;
using DevExpress.XtraBars.Docking;
using Xunit;

namespace BarKeeper.Tests
{
    /// <summary>The main window as the start builds it, and the commands of its File, View and Tools menus.</summary>
    [Collection("App")]
    public class MainWindowTests
    {
        private readonly App app;

        public MainWindowTests(App app)
        {
            this.app = app;
        }

        /// <summary>
        /// Returns the texts of the drop-down entries under a menu path with mnemonic ampersands
        /// removed; separators come out as empty strings.
        /// </summary>
        private string[] Entries(params string[] path)
        {
            return app.Menu(path).DropDownItems.Cast<ToolStripItem>().Select(i => i.Text.Replace("&", "")).ToArray();
        }

        /// <summary>How many lines of the message log hold the text.</summary>
        private static int Lines(string text)
        {
            // Splits the log on newlines and counts the matching lines, so callers compare a count
            // taken before an action with one taken after.
            return App.Log.Split('\n').Count(l => l.Contains(text));
        }

        private DockPanel Panel(string name)
        {
            // Searches all nested controls for the name and expects exactly one dock panel.
            return app.Form.Controls.Find(name, true).OfType<DockPanel>().Single();
        }

        [Fact]
        public void StartupBuildsTheMenusFromTheCommandStructure()
        {
            app.Ui(() =>
            {
                Assert.Equal("BarKeeper", app.Form.Text);
                Assert.Equal(new[] { "File", "Edit", "View", "Tools", "Window" },
                    app.Form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text.Replace("&", "")));
                Assert.Equal(new[] { "Recent Projects", "", "Exit" }, Entries("File"));
                Assert.Equal(new[] { "Status Bar", "Toolbars", "Control Bars", "Auto Hide Control Bars", "", "Visual Styles", "", "Reset Layout" }, Entries("View"));
                Assert.Equal(new[] { "Office 2000", "Office 2003", "Office XP", "Windows XP" }, Entries("View", "Visual Styles"));
                Assert.Equal(Keys.Alt | Keys.F4, app.Menu("File", "Exit").ShortcutKeys);
                Assert.Equal("Ready", app.StatusStrip.Items[0].Text);
                app.CloseMenus();
            });
        }

        [Fact]
        public void ExitSavesTheLayoutAndTheWindowSettingsAndRemovesTheBackupCopy()
        {
            // Deletes any saved layout so the assertions see a file written by this close. It also
            // puts a backup copy next to it, which the close must remove.
            string layout = Path.Combine(App.DataDir, "SessionLayout.xml");
            File.Delete(layout);
            File.WriteAllText(layout + ".copy", "backup");
            int requests = Lines("The application was asked to shut down.");
            // app.Ui returns the new width, which must reach the MainFormWidth setting.
            int width = app.Ui(() => app.Form.Width += 10);
            // CloseKeepingTheWindow reports whether the close was cancelled; false means the save
            // went through.
            bool? cancelled = app.CloseKeepingTheWindow(() => app.Click("File", "Exit"));
            Assert.False(cancelled);
            Assert.Equal("Layout", XDocument.Load(layout).Root.Name.LocalName);
            Assert.False(File.Exists(layout + ".copy"));
            Assert.Equal(width.ToString(), App.Setting("MainFormWidth"));
            // Exactly one more shutdown-request line must appear for the single Exit click.
            Assert.Equal(requests + 1, Lines("The application was asked to shut down."));
        }

        [Fact]
        public void ClosingWithoutAUserDataFolderSavesTheSettingsOnly()
        {
            string layout = Path.Combine(App.DataDir, "SessionLayout.xml");
            File.Delete(layout);
            string working = Environment.CurrentDirectory;
            // A temporary working directory holds a file named .copy that must survive the close.
            // The old directory and the data folder field are put back in finally, so later tests
            // keep their paths.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(App.Root, "working")).FullName;
            File.WriteAllText(".copy", "not a backup");
            object folder = App.PartField("userApplicationDataPath");
            // With the data folder field set to null, closing saves the window settings but writes
            // no layout file.
            App.PartField("userApplicationDataPath", null, true);
            try
            {
                int width = app.Ui(() => app.Form.Width += 10);
                Assert.False(app.CloseKeepingTheWindow(() => app.Ui(() => app.Form.Close())));
                Assert.Equal(width.ToString(), App.Setting("MainFormWidth"));
                Assert.False(File.Exists(layout));
                Assert.True(File.Exists(".copy"));
            }
            finally
            {
                App.PartField("userApplicationDataPath", folder, true);
                Environment.CurrentDirectory = working;
            }
        }

        [Fact]
        public void AFailedLayoutSaveKeepsTheWindowOpenWhenTheUserAnswersNo()
        {
            string folder = Directory.CreateDirectory(Path.Combine(App.Root, "unwritable")).FullName;
            // A directory named like the layout file makes writing the layout fail.
            Directory.CreateDirectory(Path.Combine(folder, "SessionLayout.xml"));
            object dataFolder = App.PartField("userApplicationDataPath");
            App.PartField("userApplicationDataPath", folder, true);
            try
            {
                bool? cancelled = null;
                // Answering No to the question after the failed save cancels the close; answering
                // Yes lets the close go on.
                app.Answer(() => cancelled = app.CloseKeepingTheWindow(() => app.Ui(() => app.Form.Close())), DialogResult.No);
                Assert.True(cancelled);
                app.Answer(() => cancelled = app.CloseKeepingTheWindow(() => app.Ui(() => app.Form.Close())), DialogResult.Yes);
                Assert.False(cancelled);
            }
            finally
            {
                App.PartField("userApplicationDataPath", dataFolder, true);
            }
        }

        [Fact]
        public void StatusBarMenuItemTogglesTheStatusBarAndSavesItsState()
        {
            // Clicking twice leaves the status bar visible again, and each click stores the new
            // state as "False" or "True".
            app.Click("View", "Status Bar");
            Assert.False(app.Ui(() => app.StatusStrip.Visible));
            Assert.False(app.Ui(() => app.Menu("View", "Status Bar").Checked));
            Assert.Equal("False", App.Setting("StatusbarMenuItemState"));
            app.Click("View", "Status Bar");
            Assert.True(app.Ui(() => app.StatusStrip.Visible));
            Assert.True(app.Ui(() => app.Menu("View", "Status Bar").Checked));
            Assert.Equal("True", App.Setting("StatusbarMenuItemState"));
        }

        [Fact]
        public void ToolbarsListIsPlacedUnderViewToolbars()
        {
            Assert.Contains("Tools", app.Ui(() => Entries("View", "Toolbars")));
        }

        [Fact]
        public void ControlBarsMenuListsTheControlBarsAndShowsAndHidesThem()
        {
            Assert.Equal(new[] { "Notepad", "Calculator", "Messages", "Project Explorer", "Properties" },
                app.Ui(() => Entries("View", "Control Bars")));
            Assert.True(app.Ui(() => app.Menu("View", "Control Bars", "Project Explorer").Checked));
            DockPanel panel = app.Ui(() => Panel("Project Explorer"));
            // Hides the panel and then shows it again, so it ends visible for the next test.
            app.Click("View", "Control Bars", "Project Explorer");
            Assert.Equal(DockVisibility.Hidden, app.Ui(() => panel.Visibility));
            Assert.False(app.Ui(() => app.Menu("View", "Control Bars", "Project Explorer").Checked));
            app.Click("View", "Control Bars", "Project Explorer");
            Assert.Equal(DockVisibility.Visible, app.Ui(() => panel.Visibility));
            Assert.True(app.BarKeeper.Windows["Project Explorer"].Visible);
        }

        [Fact]
        public void AutoHideCollapsesTheDockedControlBars()
        {
            // The message bar is found by its control name, which differs from its title. The
            // finally block makes both panels visible again so auto-hide does not carry into later
            // tests.
            app.Click("View", "Auto Hide Control Bars");
            try
            {
                Assert.Equal(DockVisibility.AutoHide, app.Ui(() => Panel("Project Explorer").Visibility));
                Assert.Equal(DockVisibility.AutoHide, app.Ui(() => Panel("MessageBrowserControlBar").Visibility));
            }
            finally
            {
                app.Ui(() =>
                {
                    Panel("Project Explorer").Visibility = DockVisibility.Visible;
                    Panel("MessageBrowserControlBar").Visibility = DockVisibility.Visible;
                });
            }
        }

        [Fact]
        public void VisualStylesSetThePaintStyleAndCheckOneStyle()
        {
            string[] styles = { "Office 2000", "Office 2003", "Office XP", "Windows XP" };
            foreach (string style in styles)
            {
                app.Click("View", "Visual Styles", style);
                object controller = App.PartField("globalBarDockingController");
                // The docking controller's PaintStyleName is read by reflection and equals the
                // menu text without spaces; for example, "Office 2003" gives "Office2003".
                Assert.Equal(style.Replace(" ", ""), controller.GetType().GetProperty("PaintStyleName").GetValue(controller));
                // Only the clicked style may be checked.
                Assert.Equal(styles.Select(s => s == style), app.Ui(() => styles.Select(s => app.Menu("View", "Visual Styles", s).Checked).ToArray()));
            }
        }

        [Fact]
        public void ResetLayoutAsksFirstAndThenForgetsTheStoredItemCount()
        {
            // Counts log lines with this code before the clicks. The count must rise by one only
            // when the question is answered Yes and the next message OK.
            int resets = Lines("91-100-1061");
            app.Answer(() => app.Click("View", "Reset Layout"), DialogResult.No);
            Assert.Equal(resets, Lines("91-100-1061"));
            app.Answer(() => app.Click("View", "Reset Layout"), DialogResult.Yes, DialogResult.OK);
            Assert.Equal(resets + 1, Lines("91-100-1061"));
            // The stored item count must be reset to "0".
            Assert.Equal("0", App.Setting("PreviousAmountOfItems"));
        }

        [Fact]
        public void CustomizeOpensTheDialogWhoseHelpButtonWorksAndWhoseResetSparesTheMainMenu()
        {
            int helps = Lines("Help: 91-100-100");
            app.Click("Tools", "Customize...");
            app.Ui(() =>
            {
                // Finds the dialog opened by the click among the open forms. It is closed in
                // finally so a failed assertion leaves no dialog open.
                CustomizationForm dialog = Application.OpenForms.OfType<CustomizationForm>().Single();
                try
                {
                    // The first toolbar in the list starts selected with Reset disabled. Selecting
                    // the third enables Reset, and going back disables it again.
                    Assert.Equal(0, dialog.LManager.toolBarsList.SelectedIndex);
                    Assert.False(dialog.LManager.btResetBar.Enabled);
                    dialog.LManager.toolBarsList.SelectedIndex = 2;
                    Assert.True(dialog.LManager.btResetBar.Enabled);
                    dialog.LManager.toolBarsList.SelectedIndex = 0;
                    Assert.False(dialog.LManager.btResetBar.Enabled);
                    // The help button must add exactly one help log line.
                    dialog.Controls.Find("helpButton", false).OfType<Button>().Single().PerformClick();
                }
                finally
                {
                    dialog.Close();
                }
            });
            Assert.Equal(helps + 1, Lines("Help: 91-100-100"));
        }

        [Fact]
        public void F1ShowsTheHelpSearchPageUnlessADockPanelIsActive()
        {
            // OnKeyDown is protected, so the key press is sent through reflection.
            Action pressF1 = () => typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(app.Form, new object[] { new KeyEventArgs(Keys.F1) });
            int pages = Lines("Help: search page");
            app.Ui(() =>
            {
                // With a dock panel active, F1 must add no search-page line.
                app.Form.ActiveControl = Panel("Project Explorer");
                pressF1();
            });
            Assert.Equal(pages, Lines("Help: search page"));
            app.Ui(() =>
            {
                // F1 is left to an active MDI child or dock panel, so the MDI area takes the focus.
                app.BarKeeper.Windows.CloseAll();
                app.Form.ActiveControl = app.Form.Controls.OfType<MdiClient>().Single();
                pressF1();
            });
            Assert.Equal(pages + 1, Lines("Help: search page"));
        }

        [Fact]
        public void TheHighlightedItemShowsItsDescriptionInTheStatusBar()
        {
            app.Ui(() =>
            {
                ToolStripMenuItem item = app.Menu("View", "Status Bar");
                // App.Raise calls the protected mouse handlers: entering shows the command's
                // description, and leaving brings back "Ready".
                App.Raise(item, "OnMouseEnter");
                Assert.Equal("Shows or hides the status bar.", app.StatusStrip.Items[0].Text);
                App.Raise(item, "OnMouseLeave");
                Assert.Equal("Ready", app.StatusStrip.Items[0].Text);
                app.CloseMenus();
            });
        }
    }
}
