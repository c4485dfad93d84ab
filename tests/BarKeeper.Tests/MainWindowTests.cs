using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BarKeeper.Tests
{
    /// <summary>The main window as the start builds it, and the commands of its View menu.</summary>
    [Collection("App")]
    public class MainWindowTests
    {
        private readonly App app;

        public MainWindowTests(App app)
        {
            this.app = app;
        }

        [Fact]
        public void StartupBuildsTheMenusFromTheCommandStructure()
        {
            app.Ui(() =>
            {
                Assert.Equal("BarKeeper", app.Form.Text);
                Assert.Equal(new[] { "File", "Edit", "View", "Tools", "Window" },
                    app.Form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text.Replace("&", "")));
                Assert.Equal(new[] { "Status Bar", "Toolbars", "Control Bars", "Auto Hide Control Bars", "", "Visual Styles", "", "Reset Layout" },
                    app.Menu("View").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text.Replace("&", "")));
                Assert.True(app.Menu("View", "Visual Styles", "Windows XP").Checked);
                app.CloseMenus();
            });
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
    }
}
