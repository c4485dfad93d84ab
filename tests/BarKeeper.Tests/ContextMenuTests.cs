/*
 * Checks that context menus are built from fill handlers registered per object type. Items are
 * placed and nested by their numeric position, separators split the groups, the default command's
 * item is bold, and clicking an item runs its command. The test runs on the shared App fixture, so
 * it removes its handler and shows the status bar it hid.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using torneTec.SystemDesk.Components;
using Xunit;

namespace BarKeeper.Tests
{
    /// <summary>Context menus that other components fill for the objects they know.</summary>
    [Collection("App")]
    public class ContextMenuTests
    {
        private class Document
        {
        }

        private readonly App app;

        public ContextMenuTests(App app)
        {
            this.app = app;
        }

        [Fact]
        public void ContextMenusNestByPositionSeparateTheRangesAndRunTheirCommands()
        {
            IContextMenuHelper helper = app.BarKeeper.ContextMenuHelper;
            IGuiCommand statusbar = app.BarKeeper.GuiCommands.GetGuiCommand("ViewStatusbarGuiCommand");
            IGuiCommand customize = app.BarKeeper.GuiCommands.GetGuiCommand("ToolsCustomizeGuiCommand");
            IGuiCommand cascade = app.BarKeeper.GuiCommands.GetGuiCommand("WindowCascadeGuiCommand");
            // The handler adds items by name and position, but the shown texts come from the
            // commands, so "Status" appears as "Status Bar" and three items appear as
            // "Customize...".
            ModifyContextMenuEventHandler fill = (sender, items, context, point) =>
            {
                items.CreateOrGetContextDropDownMenuItem("More", "More", 10000);
                items.CreateOrGetStandardMenuItem("Inner", 10100, customize);
                items.CreateOrGetStandardMenuItem("Status", 20000, statusbar).BeginGroup = true;
                items.CreateOrGetStandardMenuItem("Deep", 30102, cascade);
                items.CreateOrGetStandardMenuItem("Edit", 800000, customize);
                items.CreateOrGetStandardMenuItem("Last", 990000, customize);
            };
            helper.AddEventHandler(typeof(Document), fill);
            // Registered for object with priority 1, this makes statusbar the menu's default
            // command; a string still gets no menu (null) because no fill handler exists for its
            // type.
            helper.AddBaseDefaultGuiCommandEventHandler(typeof(object), (sender, defaults, context, point) => defaults.AddDefaultGuiCommand(1, statusbar));
            Assert.Null(helper.CreateContextMenu(app.Form, Point.Empty, "no handler for strings"));
            IContextMenu menu = helper.CreateContextMenu(app.Form, Point.Empty, new Document());
            Assert.Same(statusbar, menu.DefaultCommand);

            ContextMenuStrip strip = null;
            bool closing = false, closed = false;
            app.Ui(() =>
            {
                menu.Show(app.Form, new Point(20, 20), ToolStripDropDownDirection.BelowRight,
                    (sender, e) => strip = (ContextMenuStrip)sender, (sender, e) => closing = true, (sender, e) => closed = true);
                // Inner at 10100 nests under the More drop-down at 10000, and BeginGroup puts a
                // separator before Status. Separators also fall between the items at 30102, 800000
                // and 990000.
                Assert.Equal(new[] { "More", "", "Status Bar", "Cascade", "", "Customize...", "", "Customize..." },
                    strip.Items.Cast<ToolStripItem>().Select(i => i.Text.Replace("&", "")));
                Assert.Equal(new[] { "Customize..." },
                    ((ToolStripMenuItem)strip.Items[0]).DropDownItems.Cast<ToolStripItem>().Select(i => i.Text.Replace("&", "")));
                // Only the default command's item, Status Bar at index 2, is bold.
                Assert.True(strip.Items[2].Font.Bold);
                Assert.False(strip.Items[5].Font.Bold);
                strip.Items[2].PerformClick();
                Assert.False(app.StatusStrip.Visible);
                strip.Close();
                // Shows the status bar again after the click hid it, since later tests share the
                // window.
                statusbar.CallPrimaryEventHandler(EventArgs.Empty);
            });
            helper.RemoveEventHandler(typeof(Document), fill);
            Assert.True(closing);
            Assert.True(closed);
            Assert.True(app.Ui(() => app.StatusStrip.Visible));
        }
    }
}
