/*
 * Exercises the IBarKeeper port the way another component would. It looks up GUI commands, menu
 * items and toolbars by name, wires handlers, and fills recent projects, status bar items and the
 * application window. It also calls the project hooks. Unknown names throw their own not-found
 * exceptions, and refused creations throw ArgumentException. UI changes run through app.Ui, and
 * tests that hide the status bar or change its text set it back for later tests.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using BarKeeper.Interfaces;
using BarKeeper.Interfaces.Exceptions;
using BarKeeper.Interfaces.Statusbar;
using torneTec.SystemDesk.Components;
using Xunit;

namespace BarKeeper.Tests
{
    /// <summary>What other components do through the IBarKeeper port.</summary>
    [Collection("App")]
    public class PortTests
    {
        private readonly App app;

        public PortTests(App app)
        {
            this.app = app;
        }

        /// <summary>
        /// Finds the single standard button of the named toolbar by its tooltip.
        /// </summary>
        private ToolStripButton Button(string toolbar, string tooltip)
        {
            return app.Toolbar(toolbar).Items.OfType<ToolStripButton>().Single(b => b.ToolTipText == tooltip);
        }

        [Fact]
        public void GuiCommandsReachTheirMenuItemsAndRunTheirHandler()
        {
            IGuiCommands commands = app.BarKeeper.GuiCommands;
            Assert.Throws<GuiCommandNotFoundException>(() => commands.GetGuiCommand("NoSuchGuiCommand"));
            IGuiCommand customize = commands.GetGuiCommand("ToolsCustomizeGuiCommand");
            app.Ui(() =>
            {
                // A command's Enabled flag is mirrored on its menu item.
                customize.Enabled = false;
                Assert.False(app.Menu("Tools", "Customize...").Enabled);
                customize.Enabled = true;
                Assert.True(app.Menu("Tools", "Customize...").Enabled);
                app.CloseMenus();
            });
            IGuiCommand statusbar = commands.GetGuiCommand("ViewStatusbarGuiCommand");
            int notified = 0;
            statusbar.NotifyPrimaryEventHandlerWasCalled += (sender, e) => notified++;
            app.Ui(() =>
            {
                // Of three calls, the first hides the status bar, the one made while disabled
                // changes nothing, and the third shows it again.
                statusbar.CallPrimaryEventHandler(EventArgs.Empty);
                Assert.False(app.StatusStrip.Visible);
                statusbar.Enabled = false;
                statusbar.CallPrimaryEventHandler(EventArgs.Empty);
                Assert.False(app.StatusStrip.Visible);
                statusbar.Enabled = true;
                statusbar.CallPrimaryEventHandler(EventArgs.Empty);
                Assert.True(app.StatusStrip.Visible);
            });
            // Only the two calls made while enabled raise the notification.
            Assert.Equal(2, notified);
        }

        [Fact]
        public void ACommandEnabledBeforeItsHandlerEnablesItsButtonsOnceTheHandlerComes()
        {
            IGuiCommand calculator = app.BarKeeper.GuiCommands.GetGuiCommand("Tools_1_Command");
            app.Ui(() =>
            {
                calculator.Enabled = false;
                Assert.False(Button("Tools", "Calculator").Enabled);
                // Enabling a command that has no handler yet still leaves its button disabled;
                // attaching a handler enables the button.
                calculator.Enabled = true;
                Assert.False(Button("Tools", "Calculator").Enabled);
                calculator.PrimaryEventHandler += (sender, e) => { };
                Assert.True(Button("Tools", "Calculator").Enabled);
            });
        }

        [Fact]
        public void CustomToolsOfferedAtStartupGetMenuItemsAndButtons()
        {
            IGuiCommand notepad = app.BarKeeper.GuiCommands.GetGuiCommand("Tools_0_Command");
            int runs = 0;
            notepad.PrimaryEventHandler += (sender, e) => runs++;
            app.Ui(() =>
            {
                Assert.True(app.Toolbar("Tools").Visible);
                // The custom tool gets an F9 shortcut in the Control Bars menu and a button on the
                // Tools toolbar.
                Assert.Equal(Keys.F9, app.Menu("View", "Control Bars", "Notepad").ShortcutKeys);
                app.CloseMenus();
                Button("Tools", "Notepad").PerformClick();
            });
            app.Click("View", "Control Bars", "Notepad");
            // The button and the menu item each run the same handler once.
            Assert.Equal(2, runs);
            Assert.Equal(30301, app.BarKeeper.Menu.MenuItems.GetStandardMenuItem("Notepad").Position);
        }

        [Fact]
        public void MenuItemsKeepTheirPositionsUniqueAndAreFoundByName()
        {
            IMenuItems items = app.BarKeeper.Menu.MenuItems;
            IGuiCommand customize = app.BarKeeper.GuiCommands.GetGuiCommand("ToolsCustomizeGuiCommand");
            app.Ui(() =>
            {
                IStandardMenuItem existing = items.GetStandardMenuItem("ToolsCustomizeMenuItem");
                // Asking again for an existing name returns the same item.
                Assert.Same(existing, items.CreateOrGetStandardMenuItem("ToolsCustomizeMenuItem", 40900, customize));
                // New names are refused at 40100 for both a standard and a drop-down item, and at
                // 40900 when no command is given.
                Assert.Throws<ArgumentException>(() => items.CreateOrGetStandardMenuItem("ToolsOtherMenuItem", 40100, customize));
                Assert.Throws<ArgumentException>(() => items.CreateOrGetDropDownMenuItem("ToolsOtherDropDown", "Other", 40100));
                Assert.Throws<ArgumentException>(() => items.CreateOrGetStandardMenuItem("ToolsOtherMenuItem", 40900, null));
            });
            Assert.Throws<MenuItemNotFoundException>(() => items.GetStandardMenuItem("NoSuchMenuItem"));
            // Lookups by the wrong kind fail: Exit is not a drop-down item, and Recent Projects is
            // not a main menu item.
            Assert.Throws<MenuItemNotFoundException>(() => items.GetDropDownMenuItem("FileExitMenuItem"));
            Assert.Throws<MenuItemNotFoundException>(() => items.GetMainMenuItem("FileRecentProjectsMenuItem"));
        }

        [Fact]
        public void ToolbarsAndButtonsAreCreatedFoundAndClicked()
        {
            IToolbars toolbars = app.BarKeeper.Toolbars;
            Assert.Throws<ToolbarNotFoundException>(() => toolbars.GetToolbar("NoSuchToolbar"));
            IGuiCommand statusbar = app.BarKeeper.GuiCommands.GetGuiCommand("ViewStatusbarGuiCommand");
            app.Ui(() =>
            {
                // The final false creates the toolbar hidden. A button added to it is not
                // Available until the toolbar is shown.
                IToolbar toolbar = toolbars.CreateOrGet("TestToolbar", "Test", true, false);
                Assert.Same(toolbar, toolbars.GetToolbar("TestToolbar"));
                Assert.False(toolbar.Visible);
                Assert.False(app.Toolbar("Test").Visible);
                Assert.Throws<ButtonNotFoundException>(() => toolbar.Buttons.GetStandardButton("NoSuchButton"));
                toolbar.Buttons.CreateOrGetStandardButton("StatusbarButton", statusbar, false);
                Assert.False(Button("Test", "Status Bar").Available);
                Assert.NotNull(toolbar.Buttons.GetStandardButton("StatusbarButton"));
                toolbar.Visible = true;
                Assert.True(Button("Test", "Status Bar").Available);
                toolbar.Buttons.GetStandardButton("StatusbarButton").GuiCommand = statusbar;
                // Two clicks hide the status bar and then show it again.
                Button("Test", "Status Bar").PerformClick();
                Assert.False(app.StatusStrip.Visible);
                Button("Test", "Status Bar").PerformClick();
                Assert.True(app.StatusStrip.Visible);
                // A button without a command is refused.
                Assert.Throws<ArgumentException>(() => toolbar.Buttons.CreateOrGetStandardButton("OtherButton", null, false));
            });
        }

        [Fact]
        public void RecentProjectsKeepTheNewestFirstWithoutDuplicatesUpToTheCap()
        {
            IRecentProjects recent = app.BarKeeper.Menu.MenuItems.RecentProjectsItems;
            string clicked = null;
            recent.RecentProjectClick += (sender, e) => clicked = (string)sender;
            app.Ui(() =>
            {
                recent.Clear();
                // With a cap of 3, adding d.prj gives d, a, b, and c drops off. Adding a.prj again
                // moves it to the front instead of listing it twice, giving a, d, b.
                recent.Initialize(new StringCollection { "a.prj", "b.prj", "c.prj" }, 3);
                recent.Add("d.prj");
                recent.Add("a.prj");
            });
            Assert.Equal(new[] { "a.prj", "d.prj", "b.prj" }, recent.GetItems().Cast<string>());
            app.Ui(() => recent.Remove("b.prj"));
            Assert.Equal(new[] { "a.prj", "d.prj" }, recent.GetItems().Cast<string>());
            // Clicking a recent entry passes its path as the sender.
            app.Click("File", "Recent Projects", "d.prj");
            Assert.Equal("d.prj", clicked);
            app.Ui(() => recent.Clear());
            Assert.Empty(recent.GetItems());
        }

        [Fact]
        public void StatusBarTextStripsAndProgressBarsShowTheirValues()
        {
            IStatusBarItems items = app.BarKeeper.Statusbar.StatusBarItems;
            app.Ui(() =>
            {
                ITextStrip mode = items.CreateOrGetTextStrip("Mode", 9, 10);
                mode.Text = "Insert";
                // The new text strip becomes the second status bar item, after the main text.
                Assert.Equal("Insert", app.StatusStrip.Items[1].Text);
                IProgressBar progress = items.CreateOrGetProgressBar("Progress", 9, 10, ProgressBarTextMode.NoText);
                ToolStripProgressBar shown = app.StatusStrip.Items.OfType<ToolStripProgressBar>().Single();
                progress.Maximum = 50;
                progress.StepSize = 20;
                // Steps of 20 give 40 after two steps. A third step takes ProgressValue to 60,
                // past Maximum 50, and Reset returns the shown bar to 0.
                progress.Step();
                progress.Step();
                Assert.Equal(40, shown.Value);
                progress.Step();
                Assert.Equal(60, progress.ProgressValue);
                progress.Reset();
                Assert.Equal(0, shown.Value);
                Assert.Throws<ArgumentException>(() => items.CreateOrGetTextStrip("Other", 1, 10));
                int first = 0, second = 0;
                mode.ItemDoubleClick += (sender, e) => first++;
                // Each handler attached to ItemDoubleClick runs once per double click.
                mode.ItemDoubleClick += (sender, e) => second++;
                App.Raise(app.StatusStrip.Items[1], "OnDoubleClick");
                Assert.Equal(new[] { 1, 1 }, new[] { first, second });
                app.BarKeeper.Statusbar.Text = "Busy";
                Assert.Equal("Busy", app.StatusStrip.Items[0].Text);
                // Puts back the text later tests expect.
                app.BarKeeper.Statusbar.Text = "Ready";
            });
        }

        [Fact]
        public void TheApplicationWindowCountsWaitCursorsAndShowsItsCaption()
        {
            IApplicationWindow window = app.BarKeeper.ApplicationWindow;
            app.Ui(() =>
            {
                // Wait cursors are counted: two waits need two defaults before the default cursor
                // shows. An extra default at zero does not carry over, so one wait then shows the
                // wait cursor and one default clears it.
                window.Cursor = Cursors.WaitCursor;
                window.Cursor = Cursors.WaitCursor;
                window.Cursor = Cursors.Default;
                Assert.Equal(Cursors.WaitCursor, app.Form.Cursor);
                window.Cursor = Cursors.Default;
                Assert.Equal(Cursors.Default, app.Form.Cursor);
                window.Cursor = Cursors.Default;
                window.Cursor = Cursors.WaitCursor;
                Assert.Equal(Cursors.WaitCursor, app.Form.Cursor);
                window.Cursor = Cursors.Default;
                Assert.Equal(Cursors.Default, app.Form.Cursor);
                window.Caption = "Project p";
                Assert.Equal("Project p", app.Form.Text);
            });
        }

        [Fact]
        public void ProjectHooksCloseTheWindowsAndResetTheCaption()
        {
            app.Ui(() =>
            {
                app.BarKeeper.Windows.Create("ProjectDocument", "Project document", DockingState.MdiWindow, true);
                // ProjectOpening must close the open MDI windows, and ProjectClosed must set the
                // caption back to BarKeeper.
                app.Component.ProjectOpening("p.prj");
                Assert.Empty(app.Form.MdiChildren);
                app.BarKeeper.ApplicationWindow.Caption = "p.prj";
                app.Component.ProjectClosed("p.prj");
                Assert.Equal("BarKeeper", app.Form.Text);
            });
        }
    }
}
