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

        private string[] Entries(params string[] path)
        {
            return app.Menu(path).DropDownItems.Cast<ToolStripItem>().Select(i => i.Text.Replace("&", "")).ToArray();
        }

        private DockPanel Panel(string name)
        {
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
            string layout = Path.Combine(App.DataDir, "SessionLayout.xml");
            File.WriteAllText(layout + ".copy", "backup");
            bool? cancelled = app.CloseKeepingTheWindow(() => app.Click("File", "Exit"));
            Assert.False(cancelled);
            Assert.Equal("Layout", XDocument.Load(layout).Root.Name.LocalName);
            Assert.False(File.Exists(layout + ".copy"));
            Assert.Equal(app.Ui(() => app.Form.Width).ToString(), App.Setting("MainFormWidth"));
            Assert.Contains("The application was asked to shut down.", App.Log);
        }

        [Fact]
        public void ClosingWithoutAUserDataFolderSavesTheSettingsOnly()
        {
            object folder = App.PartField("userApplicationDataPath");
            App.PartField("userApplicationDataPath", null, true);
            try
            {
                Assert.False(app.CloseKeepingTheWindow(() => app.Ui(() => app.Form.Close())));
            }
            finally
            {
                App.PartField("userApplicationDataPath", folder, true);
            }
        }

        [Fact]
        public void AFailedLayoutSaveKeepsTheWindowOpenWhenTheUserAnswersNo()
        {
            string folder = Directory.CreateDirectory(Path.Combine(App.Root, "unwritable")).FullName;
            Directory.CreateDirectory(Path.Combine(folder, "SessionLayout.xml"));
            object dataFolder = App.PartField("userApplicationDataPath");
            App.PartField("userApplicationDataPath", folder, true);
            try
            {
                bool? cancelled = null;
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
        public void StopByAutomationClosesTheWindowAndSaysSo()
        {
            Assert.False(app.CloseKeepingTheWindow(() => app.Call(app.BarKeeper, "StopByAutomation")));
            Assert.True((bool)app.BarKeeper.ApplicationWindow.GetType().GetProperty("ClosedByAutomation").GetValue(app.BarKeeper.ApplicationWindow));
        }

        [Fact]
        public void NoLicenceIsHeld()
        {
            Assert.False((bool)app.Call(app.BarKeeper, "GetActualState"));
        }

        [Fact]
        public void StatusBarMenuItemTogglesTheStatusBarAndSavesItsState()
        {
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
        public void ToolbarsListShowsAndHidesTheToolbars()
        {
            Assert.True(app.Ui(() => app.Menu("View", "Toolbars", "Tools").Checked));
            app.Click("View", "Toolbars", "Tools");
            Assert.False(app.Ui(() => app.Toolbar("Tools").Visible));
            Assert.False(app.Ui(() => app.Menu("View", "Toolbars", "Tools").Checked));
            app.Click("View", "Toolbars", "Tools");
            Assert.True(app.Ui(() => app.Toolbar("Tools").Visible));
        }

        [Fact]
        public void ControlBarsMenuListsTheControlBarsAndShowsAndHidesThem()
        {
            Assert.Equal(new[] { "Notepad", "Calculator", "Messages", "Project Explorer" },
                app.Ui(() => Entries("View", "Control Bars").Take(4).ToArray()));
            Assert.True(app.Ui(() => app.Menu("View", "Control Bars", "Project Explorer").Checked));
            app.Click("View", "Control Bars", "Project Explorer");
            Assert.Equal(DockVisibility.Hidden, app.Ui(() => Panel("Project Explorer").Visibility));
            Assert.False(app.Ui(() => app.Menu("View", "Control Bars", "Project Explorer").Checked));
            app.Click("View", "Control Bars", "Project Explorer");
            Assert.Equal(DockVisibility.Visible, app.Ui(() => Panel("Project Explorer").Visibility));
            Assert.True(app.BarKeeper.Windows["Project Explorer"].Visible);
        }

        [Fact]
        public void AutoHideCollapsesTheDockedControlBars()
        {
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
                Assert.Equal(style.Replace(" ", ""), controller.GetType().GetProperty("PaintStyleName").GetValue(controller));
                Assert.Equal(styles.Select(s => s == style), app.Ui(() => styles.Select(s => app.Menu("View", "Visual Styles", s).Checked).ToArray()));
            }
        }

        [Fact]
        public void ResetLayoutAsksFirstAndThenForgetsTheStoredItemCount()
        {
            int resets = App.Log.Split('\n').Count(l => l.Contains("91-100-1061"));
            app.Answer(() => app.Click("View", "Reset Layout"), DialogResult.No);
            Assert.Equal(resets, App.Log.Split('\n').Count(l => l.Contains("91-100-1061")));
            app.Answer(() => app.Click("View", "Reset Layout"), DialogResult.Yes, DialogResult.OK);
            Assert.Equal(resets + 1, App.Log.Split('\n').Count(l => l.Contains("91-100-1061")));
            Assert.Equal("0", App.Setting("PreviousAmountOfItems"));
        }

        [Fact]
        public void CustomizeOpensTheDialogWhoseHelpResetAndCloseButtonsWork()
        {
            app.Click("Tools", "Customize...");
            app.Ui(() =>
            {
                CustomizationForm dialog = Application.OpenForms.OfType<CustomizationForm>().Single();
                Assert.Equal(new[] { "Main Menu", "Status Bar", "Tools" }, dialog.LManager.toolBarsList.Items.Cast<string>());
                Assert.False(dialog.LManager.btResetBar.Enabled);
                dialog.Controls.Find("helpButton", false).OfType<Button>().Single().PerformClick();
                Assert.Contains("Help: 91-100-100", App.Log);
                app.BarKeeper.Toolbars["ToolsToolbar"].Visible = false;
                dialog.LManager.toolBarsList.SelectedIndex = 2;
                Assert.True(dialog.LManager.btResetBar.Enabled);
                dialog.LManager.btResetBar.PerformClick();
                Assert.True(app.Toolbar("Tools").Visible);
                dialog.LManager.btClose.PerformClick();
                Assert.Empty(Application.OpenForms.OfType<CustomizationForm>());
            });
        }

        [Fact]
        public void F1ShowsTheHelpSearchPage()
        {
            app.Ui(() =>
            {
                // F1 is left to an active MDI child or dock panel, so the MDI area takes the focus.
                app.BarKeeper.Windows.CloseAll();
                app.Form.ActiveControl = app.Form.Controls.OfType<MdiClient>().Single();
                typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(app.Form, new object[] { new KeyEventArgs(Keys.F1) });
            });
            Assert.Contains("Help: search page", App.Log);
        }

        [Fact]
        public void TheHighlightedItemShowsItsDescriptionInTheStatusBar()
        {
            app.Ui(() =>
            {
                ToolStripMenuItem item = app.Menu("View", "Status Bar");
                Raise(item, "OnMouseEnter");
                Assert.Equal("Shows or hides the status bar.", app.StatusStrip.Items[0].Text);
                Raise(item, "OnMouseLeave");
                Assert.Equal("Ready", app.StatusStrip.Items[0].Text);
                app.CloseMenus();
            });
        }

        private static void Raise(ToolStripItem item, string method)
        {
            typeof(ToolStripItem).GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(item, new object[] { EventArgs.Empty });
        }
    }
}
