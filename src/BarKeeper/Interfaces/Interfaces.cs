/*
 * Declares the contracts through which components reach the BarKeeper's GUI: named commands,
 * windows with docking state and selection, toolbars with buttons, menus, the status bar, the
 * application window and context menus. Several collections are IDictionary instances keyed by a
 * string name, each with CreateOrGet and Get methods that take that name. Context menus are
 * assembled through IContextMenuHelper, whose handlers are registered per Type. SupportContextMenu
 * is the only concrete class here; it forwards its two ISupportContextMenu calls to the matching
 * events.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BarKeeper.Interfaces;

namespace torneTec.SystemDesk.Components
{
    /// <summary>
    /// How a window of the BarKeeper is shown: as an MDI window or as a control bar at a side.
    /// </summary>
    public enum DockingState
    {
        MdiWindow,
        ControlBarLeft,
        ControlBarRight,
        ControlBarTop,
        ControlBarBottom,
        ControlBarFloat,
        Hidden
    }

    /// <summary>
    /// A command that menu items and buttons run and show.
    /// </summary>
    public interface IGuiCommand
    {
        string Name { get; }
        string Caption { get; }
        string TooltipText { get; }
        string Description { get; }
        int Category { get; }
        Image Icon { get; }
        /// <summary>
        /// Keys is a flags enum, so one value can combine modifiers with a key code, for example
        /// Keys.Control | Keys.S.
        /// </summary>
        Keys Shortcuts { get; }
        bool Enabled { get; set; }
        event EventHandler NotifyEnabledChanged;
        bool EventHasHandler { get; }
        event EventHandler PrimaryEventHandler;
        /// <summary>
        /// Three separate members deal with the primary handler: PrimaryEventHandler subscribes it,
        /// CallPrimaryEventHandler invokes it with the given EventArgs, and
        /// NotifyPrimaryEventHandlerWasCalled is a separate event for code that observes that call.
        /// </summary>
        void CallPrimaryEventHandler(EventArgs e);
        event EventHandler NotifyPrimaryEventHandlerWasCalled;
        /// <summary>
        /// Tag is an untyped object, so any caller-chosen data can travel with the command.
        /// </summary>
        object Tag { get; set; }
    }

    /// <summary>
    /// All GUI commands by name, and the handlers that follow the selection of the current window.
    /// </summary>
    public interface IGuiCommands : IDictionary<string, IGuiCommand>
    {
        IGuiCommand GetGuiCommand(string name, bool enabled);
        IGuiCommand GetGuiCommand(string name);
        /// <summary>
        /// There are four Add/Remove pairs: activate or deactivate, each either for the type as
        /// given or as a BaseType variant. All of them take the single-object delegate, which
        /// receives the sender and one selected object.
        /// </summary>
        void AddActivateGuiCommandStatesEventHandler(Type objectType, UpdateGuiCommandStatesForSelectionEventHandler handler);
        void RemoveActivateGuiCommandStatesEventHandler(Type objectType, UpdateGuiCommandStatesForSelectionEventHandler handler);
        void AddBaseTypeActivateGuiCommandStatesEventHandler(Type objectType, UpdateGuiCommandStatesForSelectionEventHandler handler);
        void RemoveBaseTypeActivateGuiCommandStatesEventHandler(Type objectType, UpdateGuiCommandStatesForSelectionEventHandler handler);
        void AddDeactivateGuiCommandStatesEventHandler(Type objectType, UpdateGuiCommandStatesForSelectionEventHandler handler);
        void RemoveDeactivateGuiCommandStatesEventHandler(Type objectType, UpdateGuiCommandStatesForSelectionEventHandler handler);
        void AddBaseTypeDeactivateGuiCommandStatesEventHandler(Type objectType, UpdateGuiCommandStatesForSelectionEventHandler handler);
        void RemoveBaseTypeDeactivateGuiCommandStatesEventHandler(Type objectType, UpdateGuiCommandStatesForSelectionEventHandler handler);
    }

    /// <summary>
    /// An MDI window or a control bar.
    /// </summary>
    public interface IWindow
    {
        string Name { get; set; }
        string Caption { get; set; }
        /// <summary>
        /// DockState has no setter, so a window's docking state is read-only through IWindow;
        /// IDynamicWindows.Create takes its initial value.
        /// </summary>
        DockingState DockState { get; }
        Control Content { get; set; }
        /// <summary>
        /// The image index is read-only while WindowIcon can be set, so the icon is changed through
        /// WindowIcon.
        /// </summary>
        int WindowIconImageIndex { get; }
        Icon WindowIcon { get; set; }
        bool Visible { get; set; }
        Size Size { get; set; }
        Point Position { get; set; }
        FormWindowState State { get; set; }
        bool WindowStateChanged { get; set; }
        bool ControlbarMenuItemState { get; set; }
        event EventHandler Activate;
        void DoSomethingOnActivate();
        event EventHandler Deactivate;
        void DoSomethingOnDeactivate();
        /// <summary>
        /// These are plain EventHandler events. By its declared type, MdiWindowClosing offers no
        /// Cancel flag for stopping the close.
        /// </summary>
        event EventHandler MdiWindowClosing;
        event EventHandler MdiWindowClosed;
        event EventHandler MdiWindowResize;
        void Close();
        void BringToFront();
        void AutoHideControlbar();
        /// <summary>
        /// Selection comes in two shapes, one object and an array, each with its own change event.
        /// The two selection delegates in BarKeeper.Interfaces take these same two shapes.
        /// </summary>
        object SelectedObject { get; set; }
        event EventHandler SelectedObjectChanged;
        object[] SelectedObjects { get; set; }
        event EventHandler SelectedObjectsChanged;
    }

    /// <summary>
    /// The windows by name, with the current window and its selection.
    /// </summary>
    public interface IWindows : IDictionary<string, IWindow>
    {
        /// <summary>
        /// Current has a setter, so a caller can switch the current window, not only read it.
        /// </summary>
        IWindow Current { get; set; }
        event EventHandler CurrentChanged;
        object ActiveSelectedObject { get; }
        event EventHandler ActiveSelectedObjectChanged;
        object[] ActiveSelectedObjects { get; }
        event EventHandler ActiveSelectedObjectsChanged;
    }

    /// <summary>
    /// The windows that other components create at run time.
    /// </summary>
    public interface IDynamicWindows : IWindows
    {
        IWindow Create(string name, string caption, DockingState initialDockState, bool visibility);
        ITabHeader TabHeader { get; }
        /// <summary>
        /// These return the WinForms Form and Control themselves, bypassing the IWindow wrapper.
        /// </summary>
        Form ActiveMdiChild { get; }
        Control ActiveControl { get; }
        /// <summary>
        /// ActivateMdiChild and Close identify a window by a string name, the same kind of value
        /// Create takes first.
        /// </summary>
        void ActivateMdiChild(string name);
        void Cascade();
        void TileHorizontally();
        void TileVertically();
        void CloseAll();
        void Close(string name);
        void WorkbookMode(bool state);
    }

    /// <summary>
    /// The tab headers of the MDI windows in workbook mode.
    /// </summary>
    public interface ITabHeader
    {
        bool AutoFill { get; set; }
        /// <summary>
        /// TabAlignment is the WinForms enum with the values Top, Bottom, Left and Right.
        /// </summary>
        TabAlignment Alignment { get; set; }
        bool Visible { get; set; }
    }

    public interface IToolbar
    {
        IButtons Buttons { get; }
        string Name { get; set; }
        string Caption { get; set; }
        bool Docked { get; set; }
        bool Visible { get; set; }
    }

    public interface IToolbars : IDictionary<string, IToolbar>
    {
        /// <summary>
        /// The parameter names start with capitals. Callers that use named arguments must write
        /// them exactly this way.
        /// </summary>
        IToolbar CreateOrGet(string Name, string Caption, bool Docked, bool Visible);
        IToolbar GetToolbar(string Name);
    }

    public interface IButton
    {
        string Name { get; set; }
        IGuiCommand GuiCommand { get; set; }
    }

    public interface IButtons : IDictionary<string, IButton>
    {
        /// <summary>
        /// beginGroup is given only at creation; IButton has no member to change it later.
        /// </summary>
        IStandardButton CreateOrGetStandardButton(string name, IGuiCommand guiCommand, bool beginGroup);
        IStandardButton GetStandardButton(string name);
    }

    public interface IStandardButton : IButton
    {
        bool Checked { get; set; }
    }

    public interface IEditButton : IButton
    {
        string Text { get; set; }
        int Width { get; set; }
    }

    public interface IComboBoxButton : IEditButton
    {
        /// <summary>
        /// Despite its name, DropDownEventHandler is an event, subscribed with += like any other.
        /// </summary>
        event EventHandler DropDownEventHandler;
        IComboBoxItems ComboBoxItems { get; }
        object SelectedItem { get; set; }
    }

    public interface IComboBoxItems
    {
        /// <summary>
        /// Items can be added and removed here, but this interface offers no Clear, Count or
        /// enumeration.
        /// </summary>
        void Add(object item);
        void AddRange(object[] items);
        void Remove(object item);
    }

    public interface IMenu
    {
        IMenuItems MenuItems { get; }
    }

    public interface IMenuItem
    {
        string Name { get; set; }
        string Caption { get; set; }
        /// <summary>
        /// Position has no setter, so through this interface it is fixed by the position argument
        /// of the CreateOrGet method that made the item.
        /// </summary>
        int Position { get; }
        bool BeginGroup { get; set; }
    }

    /// <summary>
    /// IMainMenuItem and IDropDownMenuItem declare the same members but are distinct types, so a
    /// value of one cannot be passed where the other is expected.
    /// </summary>
    public interface IMainMenuItem : IMenuItem
    {
        bool Enabled { get; set; }
    }

    public interface IDropDownMenuItem : IMenuItem
    {
        bool Enabled { get; set; }
    }

    public interface IStandardMenuItem : IMenuItem
    {
        bool Checked { get; set; }
        IGuiCommand GuiCommand { get; set; }
    }

    public interface IMenuItems : IDictionary<string, IMenuItem>
    {
        /// <summary>
        /// Unlike the main and drop-down variants, this method takes no caption; the IGuiCommand
        /// passed in carries a Caption of its own.
        /// </summary>
        IStandardMenuItem CreateOrGetStandardMenuItem(string name, int position, IGuiCommand guiCommand);
        IStandardMenuItem GetStandardMenuItem(string name);
        IMainMenuItem CreateOrGetMainMenuItem(string name, string caption, int position);
        IMainMenuItem GetMainMenuItem(string name);
        IDropDownMenuItem CreateOrGetDropDownMenuItem(string name, string caption, int position);
        IDropDownMenuItem GetDropDownMenuItem(string name);
        IRecentProjects RecentProjectsItems { get; }
    }

    public interface IRecentProjects
    {
        /// <summary>
        /// The list is seeded from a StringCollection with an upper bound maxItems, and GetItems
        /// returns it in the same collection type, for example to be stored again.
        /// </summary>
        void Initialize(StringCollection filePathList, int maxItems);
        void Add(string filePath);
        void Remove(string filePath);
        void Clear();
        /// <summary>
        /// This is a plain EventHandler, and EventArgs carries no file path of its own.
        /// </summary>
        event EventHandler RecentProjectClick;
        StringCollection GetItems();
    }

    public interface IStatusbar
    {
        /// <summary>
        /// global:: starts the lookup at the root namespace, so no namespace or type named
        /// BarKeeper inside torneTec.SystemDesk can capture the name.
        /// </summary>
        global::BarKeeper.Interfaces.Statusbar.IStatusBarItems StatusBarItems { get; }
        string Text { get; set; }
        bool Visible { get; set; }
        event EventHandler VisibleChanged;
        /// <summary>
        /// OnVisibleChanged is public on the interface, so any holder of IStatusbar can raise
        /// VisibleChanged.
        /// </summary>
        void OnVisibleChanged(EventArgs e);
    }

    public interface IApplicationWindow
    {
        bool Visible { get; set; }
        FormWindowState WindowState { get; set; }
        Cursor Cursor { get; set; }
        string Caption { get; set; }
        void BringToFront();
    }

    public interface IContextMenu
    {
        /// <summary>
        /// Sender, Point and ContextObject mirror the three arguments that
        /// IContextMenuHelper.CreateContextMenu takes.
        /// </summary>
        object Sender { get; set; }
        Point Point { get; set; }
        object ContextObject { get; set; }
        /// <summary>
        /// A menu holds a single DefaultCommand, while the handlers offer candidates with a
        /// priority through IDefaultGuiCommands.
        /// </summary>
        IGuiCommand DefaultCommand { get; set; }
        IContextMenuItems Items { get; }
        void Show(Control parentControl, Point origin, ToolStripDropDownDirection direction);
        /// <summary>
        /// In WinForms, setting Cancel in the opening handler keeps the drop-down shut. The closing
        /// handler's arguments carry a CloseReason and a Cancel flag as well.
        /// </summary>
        void Show(Control parentControl, Point origin, ToolStripDropDownDirection direction,
            CancelEventHandler contextMenuOpeningEventHandler, ToolStripDropDownClosingEventHandler contextMenuClosingEventHandler);
        void Show(Control parentControl, Point origin, ToolStripDropDownDirection direction,
            CancelEventHandler contextMenuOpeningEventHandler, ToolStripDropDownClosingEventHandler contextMenuClosingEventHandler,
            ToolStripDropDownClosedEventHandler contextMenuClosedEventHandler);
    }

    public interface IContextMenuItems : IDictionary<string, IMenuItem>
    {
        IStandardMenuItem CreateOrGetStandardMenuItem(string name, int position, IGuiCommand guiCommand);
        IDropDownMenuItem CreateOrGetContextDropDownMenuItem(string name, string caption, int position);
    }

    public interface IDefaultGuiCommands
    {
        /// <summary>
        /// Candidates carry an int priority, and Contains lets a handler check for a command before
        /// adding it a second time.
        /// </summary>
        void AddDefaultGuiCommand(int priority, IGuiCommand guiCommand);
        void RemoveDefaultGuiCommand(IGuiCommand guiCommand);
        bool Contains(IGuiCommand guiCommand);
    }

    /// <summary>
    /// After the sender, both delegates take the same parameters as the ISupportContextMenu
    /// methods, so SupportContextMenu can pass its arguments on unchanged.
    /// </summary>
    public delegate void ModifyContextMenuEventHandler(object sender, IContextMenuItems items, object context, Point point);

    public delegate void GetDefaultGuiCommandEventHandler(object sender, IDefaultGuiCommands defaultCommands, object context, Point point);

    /// <summary>
    /// Implemented by objects that add items or default commands to their own context menu.
    /// </summary>
    public interface ISupportContextMenu
    {
        void OnModifyContextMenu(object sender, IContextMenuItems items, object context, Point point);
        void OnGetDefaultGuiCommand(object sender, IDefaultGuiCommands defaultCommands, object context, Point point);
    }

    public interface IContextMenuHelper
    {
        /// <summary>
        /// Handlers are kept per Type in four Add/Remove pairs, for menu items or default commands,
        /// each with a Base variant.
        /// </summary>
        void AddEventHandler(Type objectType, ModifyContextMenuEventHandler handler);
        void RemoveEventHandler(Type objectType, ModifyContextMenuEventHandler handler);
        void AddBaseEventHandler(Type objectType, ModifyContextMenuEventHandler handler);
        void RemoveBaseEventHandler(Type objectType, ModifyContextMenuEventHandler handler);
        void AddDefaultGuiCommandEventHandler(Type objectType, GetDefaultGuiCommandEventHandler handler);
        void RemoveDefaultGuiCommandEventHandler(Type objectType, GetDefaultGuiCommandEventHandler handler);
        void AddBaseDefaultGuiCommandEventHandler(Type objectType, GetDefaultGuiCommandEventHandler handler);
        void RemoveBaseDefaultGuiCommandEventHandler(Type objectType, GetDefaultGuiCommandEventHandler handler);
        IContextMenu CreateContextMenu(object sender, Point point, object context);
    }

    /// <summary>
    /// Holds the handlers that ContextMenuHelper registered for one type and raises them.
    /// </summary>
    public class SupportContextMenu : ISupportContextMenu
    {
        public event ModifyContextMenuEventHandler ModifyContextMenuEvent;

        public event GetDefaultGuiCommandEventHandler GetDefaultGuiCommandEvent;

        public void OnModifyContextMenu(object sender, IContextMenuItems items, object context, Point point)
        {
            // An event with no subscriber is null, and invoking it would throw a
            // NullReferenceException. The check makes a call without handlers a no-op.
            if (ModifyContextMenuEvent != null)
            {
                // The arguments are passed through unchanged, with the original sender rather than
                // this object.
                ModifyContextMenuEvent(sender, items, context, point);
            }
        }

        public void OnGetDefaultGuiCommand(object sender, IDefaultGuiCommands defaultCommands, object context, Point point)
        {
            if (GetDefaultGuiCommandEvent != null)
            {
                // Handlers add their candidates to the defaultCommands they are given; nothing is
                // returned.
                GetDefaultGuiCommandEvent(sender, defaultCommands, context, point);
            }
        }
    }
}
