using System;
using System.Collections.Generic;
using System.Drawing;
using torneTec.SystemDesk.Components;

namespace BarKeeper.Interfaces
{
    /// <summary>
    /// The port through which other components use the BarKeeper.
    /// </summary>
    public interface IBarKeeper
    {
        IDynamicWindows Windows { get; }
        IToolbars Toolbars { get; }
        IMenu Menu { get; }
        IStatusbar Statusbar { get; }
        IGuiCommands GuiCommands { get; }
        IApplicationWindow ApplicationWindow { get; }
        IContextMenuHelper ContextMenuHelper { get; }
        event CustomGuiCommandsEventHandler RequestCustomGuiCommands;
    }

    public enum AppearanceStyle
    {
        Office2000,
        Office2003,
        OfficeXP,
        WindowsXP
    }

    public delegate void UpdateGuiCommandStatesForSelectionEventHandler(object sender, object selectedObject);

    public delegate void UpdateGuiCommandStatesForMultipleSelectionEventHandler(object sender, object[] selectedObjects);

    public delegate void CustomGuiCommandsEventHandler(object sender, CustomGuiCommandsEventArgs e);

    /// <summary>
    /// Collects the custom tool sets that components offer at start-up, by the name of the
    /// drop-down menu item that takes them.
    /// </summary>
    public class CustomGuiCommandsEventArgs : EventArgs
    {
        private readonly Dictionary<string, CustomToolSetConfig> guiCommandConfigurations = new Dictionary<string, CustomToolSetConfig>();

        public Dictionary<string, CustomToolSetConfig> GuiCommandConfigurations
        {
            get { return guiCommandConfigurations; }
        }
    }

    /// <summary>
    /// A set of custom tools: its commands and the toolbar that gets a button for each.
    /// </summary>
    public class CustomToolSetConfig
    {
        private readonly List<CustomGuiCommandConfig> guiCommandConfigs = new List<CustomGuiCommandConfig>();

        public string ToolbarName { get; set; }

        public string Prefix { get; set; }

        public string Postfix { get; set; }

        public List<CustomGuiCommandConfig> GuiCommandConfigs
        {
            get { return guiCommandConfigs; }
        }
    }

    public class CustomGuiCommandConfig
    {
        public string Caption { get; set; }

        public string ToolTip { get; set; }

        public string Description { get; set; }

        public Image CommandIcon { get; set; }

        /// <summary>The shortcut as a name of System.Windows.Forms.Keys.</summary>
        public string Keys { get; set; }
    }
}
