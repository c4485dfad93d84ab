/*
 * Exercises the application's dynamic-window service through a shared App fixture. Each test takes
 * the window service from app.BarKeeper, creates windows and changes their state inside app.Ui
 * calls, and clicks Window menu entries through app.Click. It then checks the MDI children, dock
 * panels, menu states and saved settings. Because the "App" collection shares one fixture, windows
 * from one test can still be open in the next. The selection test records the calls of type-keyed
 * command-state handlers to check the order in which they fire.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BarKeeper.Interfaces;
using DevExpress.XtraBars.Docking;
using torneTec.SystemDesk.Components;
using Xunit;

namespace BarKeeper.Tests
{
    /// <summary>The Window menu, the dynamic windows and the selection they carry.</summary>
    [Collection("App")]
    public class WindowTests
    {
        /// <summary>
        /// Part and Block are empty types used only as selected objects; Block derives from Part so
        /// a base-type handler can be told apart from an exact-type one.
        /// </summary>
        private class Part
        {
        }

        private class Block : Part
        {
        }

        private readonly App app;

        public WindowTests(App app)
        {
            this.app = app;
        }

        /// <summary>
        /// Single throws unless exactly one MDI child has this caption, so the tests keep open MDI
        /// captions unique.
        /// </summary>
        private Form Mdi(string caption)
        {
            return app.Form.MdiChildren.Single(f => f.Text == caption);
        }

        [Fact]
        public void WindowMenuArrangesListsAndClosesTheMdiWindows()
        {
            IDynamicWindows windows = app.BarKeeper.Windows;
            app.Ui(() =>
            {
                // Workbook mode is left first because it disables the arrange commands, as the end
                // of this test checks.
                windows.WorkbookMode(false);
                windows.CloseAll();
                windows.Create("W1", "First", DockingState.MdiWindow, true);
                windows.Create("W2", "Second", DockingState.MdiWindow, true);
            });
            app.Click("Window", "Tile Vertically");
            // Vertical tiling puts the windows side by side (same Top, different Left); horizontal
            // tiling stacks them; cascade offsets both coordinates.
            app.Ui(() => Assert.True(Mdi("First").Left != Mdi("Second").Left && Mdi("First").Top == Mdi("Second").Top));
            app.Click("Window", "Tile Horizontally");
            app.Ui(() => Assert.True(Mdi("First").Top != Mdi("Second").Top && Mdi("First").Left == Mdi("Second").Left));
            app.Click("Window", "Cascade");
            app.Ui(() => Assert.True(Mdi("First").Top != Mdi("Second").Top && Mdi("First").Left != Mdi("Second").Left));

            // Window list entries are numbered captions; activating First makes it the window that
            // Close acts on.
            app.Click("Window", "1 First");
            Assert.Equal("First", app.Ui(() => app.Form.ActiveMdiChild.Text));
            app.Click("Window", "Close");
            Assert.Equal(new[] { "Second" }, app.Ui(() => app.Form.MdiChildren.Select(f => f.Text).ToArray()));
            Assert.False(windows.ContainsKey("W1"));
            app.Click("Window", "Close All");
            Assert.Empty(app.Ui(() => app.Form.MdiChildren));

            app.Click("Window", "Workbook Mode");
            Assert.True(windows.TabHeader.Visible);
            Assert.False(app.Ui(() => app.Menu("Window", "Cascade").Enabled));
            // The mode is saved as the bool's text, "True" or "False".
            Assert.Equal("True", App.Setting("WorkbookModeState"));
        }

        [Fact]
        public void WorkbookModeThroughThePortTakesTheRequestedState()
        {
            IDynamicWindows windows = app.BarKeeper.Windows;
            // Each state appears twice in a row, so repeating a state must keep it rather than
            // toggle it, and both transitions are covered.
            foreach (bool state in new[] { false, false, true, true, false })
            {
                app.Ui(() => windows.WorkbookMode(state));
                Assert.Equal(state, windows.TabHeader.Visible);
                Assert.Equal(state, app.Ui(() => app.Menu("Window", "Workbook Mode").Checked));
                Assert.Equal(state.ToString(), App.Setting("WorkbookModeState"));
                app.Ui(() => app.CloseMenus());
            }
        }

        [Fact]
        public void DynamicWindowsBecomeMdiWindowsOrControlBars()
        {
            IDynamicWindows windows = app.BarKeeper.Windows;
            app.Ui(() =>
            {
                IWindow document = windows.Create("Report", "Report", DockingState.MdiWindow, true);
                Assert.Contains(app.Form.MdiChildren, f => f.Text == "Report");
                // A duplicate key throws and creates no window, even with a different caption.
                Assert.Throws<ArgumentException>(() => windows.Create("Report", "Again", DockingState.MdiWindow, true));
                Assert.DoesNotContain(app.Form.MdiChildren, f => f.Text == "Again");
                // While WindowStateChanged is true the caption carries a trailing "*", so "Report"
                // shows as "Report*" until it is reset.
                document.WindowStateChanged = true;
                Assert.Equal("Report*", document.Caption);
                document.WindowStateChanged = false;
                Assert.Equal("Report", document.Caption);
                document.Close();
                Assert.False(windows.ContainsKey("Report"));

                // A control-bar state yields a DockPanel named by the key and docked to the
                // matching side; Close hides the panel rather than removing it.
                IWindow output = windows.Create("Output", "Output", DockingState.ControlBarTop, true);
                DockPanel panel = app.Form.Controls.Find("Output", true).OfType<DockPanel>().Single();
                Assert.Equal(DockingStyle.Top, panel.Dock);
                Assert.Equal("Output", panel.Text);
                output.Close();
                Assert.Equal(DockVisibility.Hidden, panel.Visibility);
            });
        }

        [Fact]
        public void TheSelectionOfTheCurrentWindowDrivesTheCommandStates()
        {
            IDynamicWindows windows = app.BarKeeper.Windows;
            IGuiCommands commands = app.BarKeeper.GuiCommands;
            var calls = new System.Collections.Generic.List<string>();
            // Block gets exact-type handlers; Part gets a base-type deactivate handler, which also
            // fires for a Block because Block derives from Part.
            commands.AddActivateGuiCommandStatesEventHandler(typeof(Block), (sender, selected) => calls.Add("activate Block"));
            commands.AddDeactivateGuiCommandStatesEventHandler(typeof(Block), (sender, selected) => calls.Add("deactivate Block"));
            commands.AddBaseTypeDeactivateGuiCommandStatesEventHandler(typeof(Part), (sender, selected) => calls.Add("deactivate Part"));
            app.Ui(() =>
            {
                IWindow first = windows.Create("SelectionFirst", "Selection", DockingState.ControlBarRight, false);
                IWindow second = windows.Create("SelectionSecond", "Selection", DockingState.ControlBarRight, false);
                windows.Current = first;
                first.SelectedObject = new Block();
                first.SelectedObject = "text";
                // Selecting a Block fires its activate handler; replacing it with a string fires
                // Block's deactivate and then Part's, and the string itself fires nothing.
                Assert.Equal(new[] { "activate Block", "deactivate Block", "deactivate Part" }, calls);
                Assert.Equal("text", windows.ActiveSelectedObject);
                windows.Current = second;
                // The active selection follows the current window: second has none, while first
                // keeps its own until it is current again.
                Assert.Null(windows.ActiveSelectedObject);
                first.SelectedObjects = new object[] { 1, 2 };
                windows.Current = first;
                Assert.Equal(new object[] { 1, 2 }, windows.ActiveSelectedObjects);

                // Switching between one object and several keeps what the window now holds.
                first.SelectedObject = "one";
                Assert.Equal("one", windows.ActiveSelectedObject);
                Assert.Null(windows.ActiveSelectedObjects);
                first.SelectedObjects = new object[] { 3 };
                Assert.Equal(new object[] { 3 }, windows.ActiveSelectedObjects);
                Assert.Null(windows.ActiveSelectedObject);
            });
        }
    }
}
