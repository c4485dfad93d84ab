/*
 * Builds and runs the application's main window on DevExpress bars, docking and tabbed MDI, using
 * one static set of managers, item lists and an icon list that other classes fill and this part
 * turns into menus and status bar items. InitializeBarKeeperInternals must run first: it creates
 * the hidden main form, links the dock, bar and tabbed MDI managers to it and to one controller,
 * and adds the main menu and status bar. Once the item lists are filled, SortMainMenu and
 * SortSubMenus order them, and CreateMainMenu and CreateStatusbar attach them; menu nesting comes
 * from numeric Position ranges. Run restores the saved session layout when the item count matches
 * the previous session, then shows the form and blocks in Application.Run. On closing, it asks the
 * application state manager for permission, saves the layout and window settings, and removes the
 * layout backup copy.
 */
#region Using directives
using System;
using System.IO;
using System.Xml;
using System.Windows.Interop;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.Utils;
using DevExpress.XtraTabbedMdi;
using DevExpress.XtraEditors;
using torneTec.SystemDesk.Components.Properties; 
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;
using torneTec.SystemDesk.Core.Special;
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Components.BarKeeper.Messages;
using torneTec.SystemDesk.LMCouple;
using torneTec.SystemDesk.Security;
using torneTec.SystemDesk.CommandStructure;
using BarKeeper.Interfaces;
using BarDevExpress = DevExpress.XtraBars.Bar;
#endregion
namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
    internal class BarKeeperPart : ComponentPartBase<BarKeeperComponent>, IRunnableAdmin, IBarKeeper
    {
        #region Private constants
        /// <summary>
        /// Name of the layout file inside the user data folder. RunHelper and the close handler
        /// combine it with that folder, the backup file adds ".copy" to it, and the trace and
        /// dialog messages quote it.
        /// </summary>
        private const string sessionLayoutFileName = "SessionLayout.xml";
        #endregion

        #region Private fields
        /// <summary>
        /// These six collection objects belong to each instance. The constructor creates them, and
        /// both the typed properties below and the IBarKeeper interface properties at the end of
        /// the class expose them.
        /// </summary>
        private DynamicWindows dynamicWindowCollection;
        private Toolbars toolbarsCollection;
        private Menu menuCollection;
        private Statusbar statusbarCollection;
        private GuiCommands guiCommandsCollection;
        private ApplicationWindow applicationMainWindow;

        /// <summary>
        /// This is read once, when the class is first used. RunHelper and the close handler treat
        /// null as having no folder to load the layout from or save it to.
        /// </summary>
        private static string userApplicationDataPath = EnvironmentManager.ApplicationUserData;
        /// <summary>
        /// The managers, the controller and the main form are static, so every instance and every
        /// class using the static properties shares one set. InitializeBarKeeperInternals wires
        /// them together.
        /// </summary>
        private static DockManager globalDockManager = new DockManager();
        private static XtraTabbedMdiManager globalTabbedMdiManager = new XtraTabbedMdiManager();
        private static BarAndDockingController globalBarDockingController = new BarAndDockingController();
        private static BarManager globalBarManager = new BarManager();
        private static MainForm applicationMainForm;
        private static BarDevExpress applicationMainMenu;
        private static BarDevExpress applicationStatusBar;
        private static BarStaticItem dynamicStatusBarStrip;
        /// <summary>
        /// CreateCustomizeCategory appends this counter to the category GUID text and increments it
        /// after each category, so each main menu item gets a different GUID.
        /// </summary>
        private static int GuidAddendum = 100;
        private static int windowGuidAddendum = 100;
        
        /// <summary>
        /// Stop and StopByAutomation set this just before they close the main form; other code
        /// reads it through ClosedByAutomation.
        /// </summary>
        private static bool closedByAutomation;
        
        private static ContextMenuHelper contextMenus = new ContextMenuHelper();

        /// <summary>
        /// Other classes fill these item lists through the static properties. The Sort methods then
        /// order them and the Create methods turn them into bar links, so the lists must be
        /// complete before CreateMainMenu and CreateStatusbar run. SortSubMenus fills
        /// subMenuItemsArrayList with both drop-down and standard menu items.
        /// </summary>
        private static ArrayList mainMenuItemArrayList = new ArrayList();
        private static List<DropDownMenuItem> dropDownMenuItemList = new List<DropDownMenuItem>();
        private static List<StandardMenuItem> standardMenuItemList = new List<StandardMenuItem>();
        private static ArrayList subMenuItemsArrayList = new ArrayList();
        private static List<StandardButton> standardButtonList = new List<StandardButton>();
        private static List<EditButton> editButtonList = new List<EditButton>();
        private static List<ComboBoxButton> comboButtonList = new List<ComboBoxButton>();
        private static List<StatusBarItem> statusbarItemList = new List<StatusBarItem>();
        private static List<EventHandler> eventList = new List<EventHandler>();
        private static List<Window> internalWindowList = new List<Window>();
        
        /// <summary>
        /// One image list serves both the dock manager and the bar manager;
        /// InitializeBarKeeperInternals assigns it to both. Windows and menu items refer to images
        /// in it by index.
        /// </summary>
        private static ImageList iconImageList = new ImageList();
        private static int iconImageListCounter = -1;

        /// <summary>
        /// Shared most-recently-used list item. AssignMRUBarListItemToDropDownMenuItem configures
        /// it and links it into a drop-down.
        /// </summary>
        private static BarListItem mostRecentlyUsedListProject = new BarListItem();
        private BarToolbarsListItem toolbarList;
        private BarMdiChildrenListItem mdiChildrenList;
        /// <summary>
        /// CreateControlbarsMenu fills this list and adds its items under parentControlbars, which
        /// AssignControlbarsMenuToDropDownMenuItem must set first.
        /// </summary>
        private List<BarButtonItem> controlbarsMenuItems = new List<BarButtonItem>();
        private BarSubItem parentControlbars;
        #endregion

        #region Public properties
        public DynamicWindows DynamicWindowCollection
        {
            get { return dynamicWindowCollection; }
        }

        public Toolbars ToolbarsCollection
        {
            get { return toolbarsCollection; }
        }

        internal Menu MenuCollection
        {
            get { return menuCollection; }
        }

        internal Statusbar StatusbarCollection
        {
            get { return statusbarCollection; }
        }

        internal GuiCommands GuiCommandsCollection
        {
            get { return guiCommandsCollection; }
        }

        internal ApplicationWindow ApplicationMainWindow
        {
            get { return applicationMainWindow; }
        }

        public static DockManager GlobalDockManager
        {
            get { return globalDockManager; }
        }

        public static XtraTabbedMdiManager GlobalTabbedMdiManager
        {
            get { return globalTabbedMdiManager; }
        }
        
        public static BarAndDockingController GlobalBarDockingController
        {
            get { return globalBarDockingController; }
        }
        
        public static BarManager GlobalBarManager
        {
            get { return globalBarManager; }
        }
        
        public static MainForm ApplicationMainForm
        {
            get { return applicationMainForm; }
        }
        
        public static BarDevExpress ApplicationMainMenu
        {
            get { return applicationMainMenu; }
            set { applicationMainMenu = value; }
        }

        public static BarDevExpress ApplicationStatusBar
        {
            get
            {
                // The status bar is created on first access. InitializeBarKeeperInternals reaches
                // it through this property, while CreateStatusbar reads the field directly and
                // depends on that first access having happened.
                if (applicationStatusBar == null)
                {
                    applicationStatusBar = new BarDevExpress(globalBarManager);
                }

                return applicationStatusBar;
            }
        }

        public static BarStaticItem DynamicStatusBarStrip
        {
            get { return dynamicStatusBarStrip; }
        }

        public static int WindowGuidAddendum
        {
            get { return windowGuidAddendum; }
            set { windowGuidAddendum = value; }
        }
        
        public static bool ClosedByAutomation
        {
            get { return closedByAutomation; }
        }

        public static ContextMenuHelper ContextMenus
        {
            get { return contextMenus; }
            set { contextMenus = value; }
        }

        public static ArrayList MainMenuItemArrayList
        {
            get { return mainMenuItemArrayList; }
        }
        
        public static List<DropDownMenuItem> DropDownMenuItemList
        {
            get { return dropDownMenuItemList; }
        }
        
        public static List<StandardMenuItem> StandardMenuItemList
        {
            get { return standardMenuItemList; }
        }
        
        public static ArrayList SubMenuItemsArrayList
        {
            get { return subMenuItemsArrayList; }
        }
        
        public static List<StandardButton> StandardButtonList
        {
            get { return standardButtonList; }
        }

        public static List<EditButton> EditButtonList
        {
            get { return editButtonList; }
        }

        public static List<ComboBoxButton> ComboButtonList
        {
            get { return comboButtonList; }
        }
        
        internal static List<StatusBarItem> StatusbarItemList
        {
            get { return statusbarItemList; }
        }
        
        public static List<EventHandler> EventList
        {
            get { return eventList; }
        }
        
        internal static List<Window> InternalWindowList
        {
            get { return internalWindowList; }
        }
       
        public static ImageList IconImageList
        {
            get { return iconImageList; }
        }
              
        public static int IconImageListCounter
        {
            get { return iconImageListCounter; }
            set { iconImageListCounter = value; }
        }

        public static BarListItem MostRecentlyUsedListProject
        {
            get { return mostRecentlyUsedListProject; }
        }
        #endregion
        
        #region Public methods

        #region General methods concerning internal instances
        /// <summary>
        /// Constructor.
        /// </summary>
        public BarKeeperPart() : base()
        {
            // Each instance gets its own collections; only the static managers and lists are
            // shared.
            dynamicWindowCollection = new DynamicWindows();
            toolbarsCollection = new Toolbars();
            menuCollection = new Menu();
            statusbarCollection = new Statusbar();
            guiCommandsCollection = new GuiCommands();
            applicationMainWindow = new ApplicationWindow();
            
            // Gives the GUI commands collection this instance's window collection, so both work on
            // the same windows.
            guiCommandsCollection.Windows = dynamicWindowCollection;
        }
        #endregion
        
        #region General methods concerning menu
        public static void SortMainMenu()
        {
            // MenuComparer sets the order of the main menu items, and CreateMainMenu adds them in
            // that order.
            IComparer myMenuComparer = new MenuComparer();
            mainMenuItemArrayList.Sort(myMenuComparer);
        }
        
        public void CreateMainMenu()
        {
            // This loop needs applicationMainMenu from InitializeBarKeeperInternals and the sorted
            // subMenuItemsArrayList from SortSubMenus. For each main menu item it adds the bar
            // link, creates the item's customize category and then attaches its sub-items by
            // Position.
            for (int i = 0; i < mainMenuItemArrayList.Count; i++)
            {
		        MainMenuItem tempMainMenuItem = (MainMenuItem)mainMenuItemArrayList[i];
            
                if (tempMainMenuItem.BeginGroup == true)
                {
                    // ItemLinks.Add returns the new link, so BeginGroup is set on the link itself,
                    // which places a separator before this item.
                    applicationMainMenu.ItemLinks.Add((tempMainMenuItem.MainMenuItem)).BeginGroup = true;
                }
                else
                { 
                    applicationMainMenu.ItemLinks.Add((tempMainMenuItem.MainMenuItem));
                }
                
                CreateCustomizeCategory(tempMainMenuItem, tempMainMenuItem.Position);
                CreateSubMenu(tempMainMenuItem, tempMainMenuItem.Position);


                // The main item named WindowMenuItem also gets a numbered list of the open MDI
                // children. The list is added after that item's other sub-items and starts a new
                // group.
                if (tempMainMenuItem.Name == "WindowMenuItem")
                {
                    // Create BarMdiChildrenItem in Menu bar
                    mdiChildrenList = new BarMdiChildrenListItem();
                    mdiChildrenList.Name = "MdiChildrenListItem";
                    mdiChildrenList.Caption = Resources.CustomizeCaptionMdi;
                    // The item takes its Id from GetNewItemId, the same call that RunHelper uses
                    // for its item count.
                    mdiChildrenList.Id = globalBarManager.GetNewItemId();
                    mdiChildrenList.Manager = globalBarManager;
                    mdiChildrenList.ShowNumbers = true;
                    tempMainMenuItem.MainMenuItem.ItemLinks.Add((mdiChildrenList)).BeginGroup = true;
                }
            }
        }
        
        private static void CreateCustomizeCategory(MainMenuItem tempMainMenuItem, int positionNumber)
        {
            // The GUID text ends with the counter's digits. With GuidAddendum at 100, the last
            // group becomes the nine fixed characters followed by 100, which gives the twelve
            // digits a GUID group needs.
            Guid guid = new Guid("00000000-0000-0000-aecc-ae0000000"  + GuidAddendum);
            // Ampersand mnemonic markers are removed from the category caption, so "&File" becomes
            // "File".
            string caption = tempMainMenuItem.MainMenuItem.Caption.Replace("&", "");
            
            BarManagerCategory category = new BarManagerCategory(caption, guid);

            // Each main menu item gets one category in the bar manager's customization list.
            globalBarManager.Categories.Add(category);
            GuidAddendum++;
            
            // Items whose GuiCommand.Category equals this main item's Position are moved into the
            // new category.
            AddCategoryToCreatedGuiCommands(category, positionNumber);
        }

        private static void AddCategoryToCreatedGuiCommands(BarManagerCategory category, int positionNumber)
        {
            // Standard menu items also get the manager assigned here, while edit and combo items
            // only get the category. For example, a main item at Position 10000 collects every
            // command whose Category is 10000.
            foreach (StandardMenuItem sMI in standardMenuItemList)
            {
                if (sMI.GuiCommand.Category == positionNumber)
                {
                    sMI.StandardMenuItem.Manager = globalBarManager;
                    sMI.StandardMenuItem.Category = category;
                }
            }
            
            foreach (EditButton eB in editButtonList)
            {
                if (eB.GuiCommand.Category == positionNumber)
                {
                    eB.EditButtonItem.Category = category;
                }
            }
            
            foreach (ComboBoxButton cB in comboButtonList)
            {
                if (cB.GuiCommand.Category == positionNumber)
                {
                    cB.ComboBoxItem.Category = category;
                }
            }
        }
        
        public static void SortSubMenus()
        {
            // Each typed list is first sorted by its own comparison. Both are then merged into
            // subMenuItemsArrayList and sorted again with MenuComparer, which gives the single
            // order that CreateSubMenu and AddChildrenToSubItems scan.
            dropDownMenuItemList.Sort();
            standardMenuItemList.Sort();
            
            subMenuItemsArrayList.AddRange(dropDownMenuItemList);
            subMenuItemsArrayList.AddRange(standardMenuItemList);

            IComparer myMenuComparer = new MenuComparer();
            subMenuItemsArrayList.Sort(myMenuComparer);
        }
        
        public static void CreateSubMenu(MainMenuItem tempMainMenuItem, int positionNumber)
        {
            // Attaches the direct children of one main item: entries whose Position is a multiple
            // of 100, above positionNumber and below positionNumber + 9901. For a main item at
            // 10000, Positions 10100, 10200 and so on up to 19900 qualify, while 10150 and 20000
            // do not.
            for (int x = 0; x < subMenuItemsArrayList.Count; x++)
            {
		        // The index of a drop-down entry is where AddChildrenToSubItems starts looking for
		        // its children.
		        int actualPosition = x;
                if (subMenuItemsArrayList[x] is DropDownMenuItem)
                {
                    DropDownMenuItem tempDropDownMenuItem = (DropDownMenuItem)subMenuItemsArrayList[x];
                    
                    if ((tempDropDownMenuItem.Position % 100 == 0) &&
                        (tempDropDownMenuItem.Position > positionNumber) &&
                        (tempDropDownMenuItem.Position < positionNumber + 9901))
                    {
                        if (tempDropDownMenuItem.BeginGroup == true)
                        {
                            tempMainMenuItem.MainMenuItem.ItemLinks.Add((tempDropDownMenuItem.DropDownMenuItem)).BeginGroup = true;
                            // A drop-down's children are added right after the drop-down is
                            // linked. The two branches differ only in BeginGroup.
                            AddChildrenToSubItems(tempDropDownMenuItem, actualPosition);
                        }
                        else
                        {
                            tempMainMenuItem.MainMenuItem.ItemLinks.Add((tempDropDownMenuItem.DropDownMenuItem));
                            AddChildrenToSubItems(tempDropDownMenuItem, actualPosition);
                        }
                    }
                }
                else
                {
                    // Anything that is not a DropDownMenuItem is cast to StandardMenuItem, so the
                    // list may hold only these two types. A standard item whose Position is a
                    // multiple of 100 is placed directly under the main item.
                    StandardMenuItem tempStandardMenuItem = (StandardMenuItem)subMenuItemsArrayList[x];
                    
                    if ((tempStandardMenuItem.Position % 100 == 0) &&
                        (tempStandardMenuItem.Position > positionNumber) &&
                        (tempStandardMenuItem.Position < positionNumber + 9901))
                    {
                        if (tempStandardMenuItem.BeginGroup == true)
                        {
                            tempMainMenuItem.MainMenuItem.ItemLinks.Add((tempStandardMenuItem.StandardMenuItem)).BeginGroup = true;
                        }
                        else
                        {
                            tempMainMenuItem.MainMenuItem.ItemLinks.Add((tempStandardMenuItem.StandardMenuItem));
                        }
                    }
                }
            }
        }
        
        private static void AddChildrenToSubItems(DropDownMenuItem tempDropDownMenuItem, int actualPosition)
        {
            // The scan starts at the drop-down's own index, so only standard items that come after
            // it in the sorted list can become its children. Drop-down entries are skipped, which
            // keeps nesting under a drop-down to one level.
            for (int i = actualPosition; i < subMenuItemsArrayList.Count; i++)
            {
                if (subMenuItemsArrayList[i] is StandardMenuItem)
                {
                    StandardMenuItem tempStandardMenuItem = (StandardMenuItem)subMenuItemsArrayList[i];    
            
                    // A drop-down's children are the standard items whose Positions lie strictly
                    // between the drop-down's Position and that Position plus 100. A drop-down at
                    // 10200 takes 10201 to 10299, while 10200 and 10300 fall outside.
                    if ((tempStandardMenuItem.Position > tempDropDownMenuItem.Position) &&
                        (tempStandardMenuItem.Position < tempDropDownMenuItem.Position + 100))
                    {
                        if (tempStandardMenuItem.BeginGroup == true)
                        {
                            tempDropDownMenuItem.DropDownMenuItem.ItemLinks.Add((tempStandardMenuItem.StandardMenuItem)).BeginGroup = true;
                        }
                        else
                        {
                            tempDropDownMenuItem.DropDownMenuItem.ItemLinks.Add((tempStandardMenuItem.StandardMenuItem));
                        }
                    }
                }
            }
        }
        
        public void AssignToolbarListToDropDownMenuItem(DropDownMenuItem toolbarSubItem)
        {
	        // A BarToolbarsListItem lists the bar manager's toolbars inside the given drop-down.
	        // It is registered with globalBarManager and gets a new Id.
	        toolbarList = new BarToolbarsListItem();
	        toolbarList.Name = "ToolbarsListItem";
	        toolbarList.Caption = Resources.CustomizeCaptionToolbars;
	        toolbarList.Id = globalBarManager.GetNewItemId();
	        toolbarList.Manager = globalBarManager;
	        
	        toolbarSubItem.DropDownMenuItem.ItemLinks.Add(toolbarList);
        }
        
        public void AssignControlbarsMenuToDropDownMenuItem(DropDownMenuItem controlbarSubItem)
        {
	        // This only stores the drop-down. CreateControlbarsMenu fills it later; if that runs
	        // before this call, parentControlbars is still null.
	        parentControlbars = controlbarSubItem.DropDownMenuItem;
        }

        public static void AssignMRUBarListItemToDropDownMenuItem(DropDownMenuItem mruListSubItem)
        {
            // MRUBarListItem
            mostRecentlyUsedListProject.Name = "MRUBarListItem";
            // The shared list item is set up again on every call and linked into the given
            // drop-down. Unlike the MDI children list, it shows no numbers.
            mostRecentlyUsedListProject.Caption = Resources.CustomizeCaptionMru;
            mostRecentlyUsedListProject.Id = globalBarManager.GetNewItemId();
            mostRecentlyUsedListProject.ShowNumbers = false;
            mostRecentlyUsedListProject.Manager = globalBarManager;

            mruListSubItem.DropDownMenuItem.ItemLinks.Add(mostRecentlyUsedListProject);
        }

		public void CreateControlbarsMenu()
        {
            // Only windows that are not MDI windows get an entry, and each entry shows the
            // window's own icon index from the shared image list.
            foreach (Window window in InternalWindowList)
            {
                if (window.DockState != DockingState.MdiWindow)
                {
                    window.ControlbarsMenuItem.ImageIndex = window.WindowIconImageIndex;
                    controlbarsMenuItems.Add(window.ControlbarsMenuItem);
                }
            }

            // The entries are sorted with ControlbarsComparer before they are added, so the menu
            // order does not depend on the order of InternalWindowList.
            controlbarsMenuItems.Sort(new ControlbarsComparer());

            foreach (BarButtonItem item in controlbarsMenuItems)
            {
                parentControlbars.AddItem(item);
            }
		}
        #endregion
        
        #region General methods concerning toolbars
        #endregion
        
        #region General methods concerning windows
        public static void AutoHide()
        {
            foreach (Window window in InternalWindowList)
            {
                // Asks every registered window to auto-hide its control bar.
                window.AutoHideControlbar();
            }
        }
        #endregion
        
        #region General methods concerning MDI
        public static void CloseAllWindows()
        {
            // Each MDI child is closed through that form's normal closing path; null entries are
            // skipped.
            foreach (System.Windows.Forms.Form mdiChild in applicationMainForm.MdiChildren)
            {
                if (mdiChild != null)
                {
                    mdiChild.Close();
                }
            }
        }
        
        public static void CascadeMdiWindows()
        {
            // These three methods call Form.LayoutMdi on the main form, so
            // InitializeBarKeeperInternals must already have created it.
            ApplicationMainForm.LayoutMdi(System.Windows.Forms.MdiLayout.Cascade);
        }
        
        public static void TileHorizontalMdiWindows()
        {
            ApplicationMainForm.LayoutMdi(System.Windows.Forms.MdiLayout.TileHorizontal);
        }
        
        public static void TileVerticalMdiWindows()
        {
            ApplicationMainForm.LayoutMdi(System.Windows.Forms.MdiLayout.TileVertical);
        }
        #endregion
        
        #region General methods concerning statusbar
        public static void SortStatusbar()
        {
            // The StatusBarItem comparison sets the order in which CreateStatusbar adds the items.
            statusbarItemList.Sort();
        }
        
        public static void CreateStatusbar()
        {
            // A text strip adds its text item, and every other status bar item adds its progress
            // bar item. The loop uses the field applicationStatusBar, so the bar must already
            // exist.
            for (int i = 0; i < statusbarItemList.Count; i++)
            {
                StatusBarItem tempStatusBarItem = (StatusBarItem)statusbarItemList[i];
                
                if (tempStatusBarItem is TextStrip)
                {
                    applicationStatusBar.AddItem((tempStatusBarItem.StatusBarTextStrip));
                }
                else
                {
                    applicationStatusBar.AddItem((tempStatusBarItem.ProgressBarItem));
                }
            }
        }
        #endregion
        
        #region General methods concerning GuiCommands
        
        #endregion
        
        #region General methods concerning Appearance
        public static void SetAppearanceStyle(AppearanceStyle appearanceStyle)
        {
            // Maps the enumeration to a DevExpress paint style name on the shared controller.
            // Every manager uses that controller, so one call restyles menus, toolbars, dock
            // panels and MDI tabs. Values outside the four cases fall back to WindowsXP.
            switch (appearanceStyle)
            {
                case AppearanceStyle.Office2000:
                    globalBarDockingController.PaintStyleName = "Office2000";
                    break;
                case AppearanceStyle.Office2003:
                    globalBarDockingController.PaintStyleName = "Office2003";
                    break;
                case AppearanceStyle.OfficeXP:
                    globalBarDockingController.PaintStyleName = "OfficeXP";
                    break;
                case AppearanceStyle.WindowsXP:
                    globalBarDockingController.PaintStyleName = "WindowsXP";
                    break;
                default:
                    globalBarDockingController.PaintStyleName = "WindowsXP";
                    break;
            }
        }
        #endregion

        #region General methods concerning persistence
        private void LoadLayoutFile(string layoutFilePath)
        {
            try
            {
                // Restores bars and item layout from the XML file into the shared bar manager. Any
                // failure is caught here, traced and, outside embedding mode, reported in a
                // topmost dialog. RunHelper then goes on with the layout built in code.
                globalBarManager.RestoreFromXml(layoutFilePath);
            }
            catch (XmlException)
            {
                BarKeeperTraceMessage newXmlExceptionMessage = new BarKeeperTraceMessage(string.Format(Resources.TraceMessageXmlException,
                    sessionLayoutFileName, CultureInfo.InvariantCulture));
                newXmlExceptionMessage.Submit();

                if (!CommandLineManager.Embedding)
                {
                    MissingSessionLayoutMessage newXmlExceptionLayoutMessage = new MissingSessionLayoutMessage(sessionLayoutFileName, userApplicationDataPath);
                    newXmlExceptionLayoutMessage.Submit().TopMost().Display();
                }

                // Each handler calls MessageForwarder.RemoveContext after it has submitted its
                // messages.
                MessageForwarder.RemoveContext();
            }
            catch (IOException)
            {
                BarKeeperTraceMessage newIOExceptionMessage = new BarKeeperTraceMessage(string.Format(Resources.TraceMessageIOException,
                    sessionLayoutFileName, CultureInfo.InvariantCulture));
                newIOExceptionMessage.Submit();

                if (!CommandLineManager.Embedding)
                {
                    MissingSessionLayoutMessage newIOExceptionLayoutMessage = new MissingSessionLayoutMessage(sessionLayoutFileName, userApplicationDataPath);
                    newIOExceptionLayoutMessage.Submit().TopMost().Display();
                }

                MessageForwarder.RemoveContext();
            }
            catch (Exception ex)
            {
                BarKeeperTraceMessage newExceptionMessage = new BarKeeperTraceMessage("[" + ex.GetType().ToString() + Resources.TraceMessageException);
                newExceptionMessage.Submit();
                
                if (!CommandLineManager.Embedding)
                {
                    MissingSessionLayoutMessage newExceptionLayoutMessage = new MissingSessionLayoutMessage(sessionLayoutFileName, userApplicationDataPath);
                    newExceptionLayoutMessage.Submit().TopMost().Display();
                }
                MessageForwarder.RemoveContext();
            }
        }

        public void LoadLayoutAtStartup(string layoutFilePath)
        {
            // RunHelper calls this for both the main layout file and its backup.
            LoadLayoutFile(layoutFilePath);
        }

        /// <summary>
        /// Returns false only when the user answers No after an IO or access error, which lets
        /// the caller keep the window open. In embedded mode no dialog is shown and errors leave
        /// the result false. For any other exception in non-embedded mode the user is only informed
        /// and the result is true.
        /// </summary>
        private bool SaveLayoutFile(string layoutFilePath)
        {
            // success starts false, so in embedding mode, where no question is asked, every caught
            // failure returns false.
            bool success = false;
            DialogResultCode userAnswer = DialogResultCode.None;
            
            try
            {
                globalBarManager.SaveToXml(layoutFilePath);
                // success becomes true only once SaveToXml returns without throwing.
                success = true;
            }
            catch (IOException)
            {
                BarKeeperTraceMessage newIOExceptionMessage = new BarKeeperTraceMessage(string.Format(Resources.TraceMessageIOException,
                    sessionLayoutFileName, CultureInfo.InvariantCulture));
                newIOExceptionMessage.Submit();

                if (!CommandLineManager.Embedding)
                {
                    SessionLayoutQuestionMessage newIOExceptionLayoutMessage = new SessionLayoutQuestionMessage(sessionLayoutFileName, userApplicationDataPath);
                    userAnswer = newIOExceptionLayoutMessage.Submit().Display().DialogResult;

                    if (userAnswer == DialogResultCode.No)
                    {
                        success = false;
                    }
                    else
                    {
                        success = true;
                    }
                }
                
                MessageForwarder.RemoveContext();
            }
            catch (UnauthorizedAccessException)
            {
                BarKeeperTraceMessage newNoAccessExceptionMessage = new BarKeeperTraceMessage(string.Format(Resources.TraceMessageNoAccessException,
                    sessionLayoutFileName));
                newNoAccessExceptionMessage.Submit();

                if (!CommandLineManager.Embedding)
                {
                    SessionLayoutQuestionMessage newNoAccessExceptionLayoutMessage = new SessionLayoutQuestionMessage(sessionLayoutFileName, userApplicationDataPath);
                    userAnswer = newNoAccessExceptionLayoutMessage.Submit().Display().DialogResult;

                    if (userAnswer == DialogResultCode.No)
                    {
                        success = false;
                    }
                    else
                    {
                        success = true;
                    }
                }

                MessageForwarder.RemoveContext();
            }
            catch (Exception ex)
            {
                BarKeeperTraceMessage newExceptionMessage = new BarKeeperTraceMessage("[" + ex.GetType().ToString() + Resources.TraceMessageException);
                newExceptionMessage.Submit();
                
                if (!CommandLineManager.Embedding)
                {
                    // This message is built with an extra true argument and shown without TopMost.
                    // The result is set to true, so the close is not held back.
                    MissingSessionLayoutMessage newExceptionLayoutMessage = new MissingSessionLayoutMessage(sessionLayoutFileName, userApplicationDataPath, true);
                    newExceptionLayoutMessage.Submit().Display();
                    success = true;
                }
                
                MessageForwarder.RemoveContext();
            }

            return success;
        }

        public bool SaveLayoutAtShutdown(string layoutFilePath)
        {
            bool success = true;
            
            // While UnhandledExceptionFilter is active, no save is attempted and the result stays
            // true, so the close is not cancelled.
            if (!UnhandledExceptionFilter.Activated)
            {
                success = SaveLayoutFile(layoutFilePath);
            }

            return success;
        }
        #endregion

        #region General methods concerning other things
        public void InitializeBarKeeperInternals()
        {
            // The main form starts fully transparent. RunHelper sets Opacity to 1 only after the
            // layout has been restored, so the form is not seen before then.
            applicationMainForm = new MainForm();

            applicationMainForm.Opacity = 0;

            GlobalDockManager.Form = ApplicationMainForm;
            // Both managers store the application version as their layout version. The
            // LayoutUpgrade handler attached below does nothing.
            GlobalDockManager.LayoutVersion = EnvironmentManager.ApplicationVersion;
            GlobalDockManager.Controller = GlobalBarDockingController;
            // The dock manager, bar manager and tabbed MDI manager share one controller and one
            // image list, so the paint style and icon indexes are the same for all of them.
            GlobalDockManager.Images = IconImageList;

            GlobalBarManager.DockManager = GlobalDockManager;
            GlobalBarManager.Form = ApplicationMainForm;
            GlobalBarManager.Controller = GlobalBarDockingController;
            GlobalBarManager.LayoutVersion = EnvironmentManager.ApplicationVersion;
            GlobalBarManager.LayoutUpgrade += new LayoutUpgadeEventHandler(GlobalBarManager_LayoutUpgrade);
            GlobalBarManager.Images = IconImageList;
            GlobalBarManager.HighlightedLinkChanged += new HighlightedLinkChangedEventHandler(GlobalBarManager_HighlightedLinkChanged);
            // ForceInitialize completes the bar manager's setup before the bars below are created
            // and added to it.
            GlobalBarManager.ForceInitialize();

            GlobalTabbedMdiManager.Controller = GlobalBarDockingController;
            GlobalTabbedMdiManager.MdiParent = ApplicationMainForm;

            // The main menu and status bar are added to Bars and also set as MainMenu and
            // StatusBar, so the bar manager treats them as the form's menu and status bar.
            ApplicationMainMenu = new BarDevExpress(GlobalBarManager, "MainMenu");
            ApplicationMainMenu.Manager = GlobalBarManager;
            ApplicationMainMenu.Text = Resources.ApplicationMainMenuCaption;
            ApplicationMainMenu.CanDockStyle = BarCanDockStyle.Top;
            ApplicationMainMenu.DockStyle = BarDockStyle.Top;

            GlobalBarManager.Bars.Add(ApplicationMainMenu);
            GlobalBarManager.MainMenu = ApplicationMainMenu;

            // This first access through the property creates the status bar object.
            ApplicationStatusBar.Manager = GlobalBarManager;
            ApplicationStatusBar.Text = Resources.ApplicationStatusBarCaption;
            ApplicationStatusBar.CanDockStyle = BarCanDockStyle.Bottom;
            ApplicationStatusBar.DockStyle = BarDockStyle.Bottom;

            GlobalBarManager.Bars.Add(ApplicationStatusBar);
            GlobalBarManager.StatusBar = ApplicationStatusBar;

            // The dynamic strip is registered both in the status bar and in the manager's Items.
            // Spring sizing lets it take the width the other status items leave free, starting
            // from 400.
            dynamicStatusBarStrip = new BarStaticItem();
            dynamicStatusBarStrip.Caption = Resources.DynamicStatusBarStripCaption;
            dynamicStatusBarStrip.Name = "DynamicStatusBarStrip";
            dynamicStatusBarStrip.Id = GlobalBarManager.GetNewItemId();
            dynamicStatusBarStrip.AutoSize = BarStaticItemSize.Spring;
            dynamicStatusBarStrip.Width = 400;
            ApplicationStatusBar.AddItem((dynamicStatusBarStrip));
            GlobalBarManager.Items.Add((dynamicStatusBarStrip));
            // Changes to the status bar's visibility are passed on to the Statusbar collection's
            // OnVisibleChanged.
            ApplicationStatusBar.VisibleChanged += new EventHandler(ApplicationStatusBar_VisibleChanged);

            // This last block of wiring connects panel closing, form activation and toolbar
            // customization to the handlers below.
            GlobalDockManager.ClosingPanel += new DockPanelCancelEventHandler(GlobalDockManager_ClosingPanel);
            GlobalDockManager.ClosedPanel += new DockPanelEventHandler(GlobalDockManager_ClosedPanel);
            ApplicationMainForm.Activated += new EventHandler(ApplicationMainForm_Activated);
            ApplicationMainForm.Deactivate += new EventHandler(ApplicationMainForm_Deactivate);
            GlobalBarManager.CreateCustomizationForm += new CreateCustomizationFormEventHandler(GlobalBarManager_CreateCustomizationForm);
        }

        private void ApplicationMainForm_Activated(object sender, EventArgs e)
        {
            // On activation, the active control's Name is passed on as the selected window; if
            // there is no active control, nothing is updated.
            if (ApplicationMainForm.ActiveControl != null)
            {
                UpdateGuiElementsOnSelectedWindow(ApplicationMainForm.ActiveControl.Name);
            }
        }

        private void ApplicationMainForm_Deactivate(object sender, EventArgs e)
        {
            // Deactivation passes null, which deactivates every window, but only when the form has
            // an active control.
            if (ApplicationMainForm.ActiveControl != null)
            {
                UpdateGuiElementsOnSelectedWindow(null);
            }
        }

        private void ApplicationStatusBar_VisibleChanged(object sender, EventArgs e)
        {
            statusbarCollection.OnVisibleChanged(EventArgs.Empty);
        }

        private void GlobalBarManager_HighlightedLinkChanged(object sender, HighlightedLinkChangedEventArgs e)
        {
            // The status strip shows the description of the item under the pointer, or a fixed
            // caption when no item is highlighted.
            if ((e.Link == null) || (e.Link.Item == null))
            {
                DynamicStatusBarStrip.Caption = Resources.HighlightedLinkNothingCaption;
                return;
            }
            DynamicStatusBarStrip.Caption = e.Link.Item.Description;
        }

        private void GlobalBarManager_LayoutUpgrade(object sender, LayoutUpgadeEventArgs e)
        {
        }

        private void GlobalBarManager_CreateCustomizationForm(object sender, CreateCustomizationFormEventArgs e)
        {
            // Supplies a new DevExpress customization form that uses the Windows XP theme instead
            // of the default look and feel, with its large-icons option disabled.
            e.CustomizationForm = new DevExpress.XtraBars.Customization.CustomizationForm();
            e.CustomizationForm.LookAndFeel.UseDefaultLookAndFeel = false;
            e.CustomizationForm.LookAndFeel.UseWindowsXPTheme = true;
            e.CustomizationForm.LManager.cbOptions_largeIcons.Enabled = false;
        }

        private void GlobalDockManager_ClosingPanel(object sender, DockPanelCancelEventArgs e)
        {
            // Closing a container panel hides each of its child panels. The children are first
            // copied into a list, because hiding them may change the container's children while
            // they are being walked.
            if (e.Panel != null)
            {
                if (e.Panel.Count != 0)
                {
                    List<DockPanel> tmpPanelList = new List<DockPanel>();
                    int panelCount = e.Panel.Count;

                    for (int i = 0; i < panelCount; i++)
                    {
                        tmpPanelList.Add(e.Panel[i]);
                    }

                    for (int i = 0; i < tmpPanelList.Count; i++)
                    {
                        if (tmpPanelList[i] != null)
                        {
                            tmpPanelList[i].Visibility = DockVisibility.Hidden;
                        }
                    }
                }
            }
        }
        
        private void GlobalDockManager_ClosedPanel(object sender, DockPanelEventArgs e)
        {
	        UpdateControlbarsVisibility(sender, e);
        }

        private void UpdateControlbarsVisibility(object sender, DockPanelEventArgs e)
        {
            foreach (Window window in InternalWindowList)
            {
                DockingState state = window.DockState;
            }
        }

        public void UpdateTabHeaderToWorkbookMode()
        {
	        // Gives each MDI tab the icon of the registered window whose name matches the tab's
	        // MDI child. Tabs with no matching window, or whose window has no icon, keep their
	        // image.
	        foreach (XtraMdiTabPage page in GlobalTabbedMdiManager.Pages)
	        {
	            if (page != null)
	            {
                    // The try block sits inside the loop, so an error on one page is traced and
                    // the remaining pages are still processed.
                    try
                    {
                        if (Windows.ContainsKey(page.MdiChild.Name))
                        {
                            IWindow tmpWindow = Windows[page.MdiChild.Name];

                            if (tmpWindow.WindowIcon != null)
                            {
                                page.Image = tmpWindow.WindowIcon.ToBitmap();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string tmpTraceMessage = Resources.WorkbookModeError + ex.ToString();
                        BarKeeperTraceMessage tmpBarKeeperTraceMessage = new BarKeeperTraceMessage(tmpTraceMessage);
                        tmpBarKeeperTraceMessage.Submit();
                    }
	            }
	        }
        }

        public static void UpdateGuiElementsOnSelectedWindow(string windowName)
        {
            // null means no window is selected, and every window is deactivated. Any other name
            // deactivates all windows first and then activates each window with that Name, so only
            // windows with that name end up activated.
            switch (windowName)
            {
                case null:
                    {
                        foreach (Window onDeactivateWindow in InternalWindowList)
                        {
                            onDeactivateWindow.DoSomethingOnDeactivate();
                        }
                        break;
                    }

                default:
                    {
                        foreach (Window deactivateWindow in InternalWindowList)
                        {
                            deactivateWindow.DoSomethingOnDeactivate();
                        }

                        foreach (Window activateWindow in InternalWindowList)
                        {
                            if (activateWindow.Name == windowName)
                            {
                                activateWindow.DoSomethingOnActivate();
                            }
                        }
                        break;
                    }
            }
        }
        #endregion
        #endregion

        #region IRunnableAdmin Members
        public void Run()
        {
            // Run blocks inside RunHelper until the main form closes.
            RunHelper();
        }

        [Obsolete("Call method 'Run()' instead of 'Run(ComponentFoundation.IComponentAdmin systemDeskExecutionClass)'. Not longer needed with ApplicationStateManager.")]
        public void Run(IComponentAdmin systemDeskExecutionClass)
        {
            // Forwards to Run(); the argument is ignored.
            Run();  
        }
        #endregion

        #region Private methods concerning layout file
        private void RunHelper()
        {
            // Without a user data folder, no layout is restored and the user is told the session
            // starts without one.
            if (userApplicationDataPath != null)
            {
                // The value from GetNewItemId is used as the count of layout items created in this
                // session and is compared with the count saved by the previous session. This
                // session's count is saved before the comparison, so the next start compares
                // against it.
                int previousLayoutItems = Settings.Default.PreviousAmountOfItems;
                int layoutItems = globalBarManager.GetNewItemId();

                BarKeeperTraceMessage layoutItemsMessage = new BarKeeperTraceMessage("This session created layout items: " + layoutItems.ToString() + ", Previous session created layout items: " + previousLayoutItems.ToString());
                layoutItemsMessage.Submit();

                Settings.Default.PreviousAmountOfItems = layoutItems;
                Settings.Default.Save();

                // The saved layout is restored only when the two counts match. For example, 57
                // before and 57 now restores it; 57 before and 60 now starts without the layout
                // and informs the user; 0 before starts without it and shows nothing.
                if (previousLayoutItems == layoutItems)
                {
                    string sessionLayoutFilePath = Path.Combine(userApplicationDataPath, sessionLayoutFileName);
                    string sessionLayoutDuplicateFilePath = Path.Combine(userApplicationDataPath, sessionLayoutFileName + ".copy");

                    // A backup is written each time the main file is restored and is deleted only
                    // in the close handler. An existing backup therefore means the last session
                    // did not reach that delete, so the backup is loaded instead and the main file
                    // is not read.
                    if (File.Exists(sessionLayoutDuplicateFilePath))
                    {
                        LoadLayoutAtStartup(sessionLayoutDuplicateFilePath);
                    }
                    else
                    {
                        if (File.Exists(sessionLayoutFilePath))
                        {
                            // A backup copy is written next to the main file before the main file
                            // is loaded.
                            DuplicateSessionLayout(sessionLayoutFilePath);
                            LoadLayoutAtStartup(sessionLayoutFilePath);
                        }
                        else
                        {
                            // When no layout file exists, this message is only submitted, not
                            // displayed.
                            MissingSessionLayoutMessage newMissingSessionLayoutFileMessage = new MissingSessionLayoutMessage(sessionLayoutFileName, userApplicationDataPath);
                            newMissingSessionLayoutFileMessage.Submit();
                        }
                    }
                    
                }
                else
                {
                    if (previousLayoutItems != 0)
                    {
                        StartWithoutSessionLayout();
                    }
                }
            }
            else
            {
                StartWithoutSessionLayout();
            }

            // The Load and FormClosing handlers are attached here, after any restore. The form is
            // then shown in the taskbar and made opaque before Application.Run starts the message
            // loop on it.
            applicationMainForm.Load += new EventHandler(ApplicationMainForm_Load);
            applicationMainForm.FormClosing += new FormClosingEventHandler(ApplicationMainForm_FormClosing);
            applicationMainForm.ShowInTaskbar = true;
            applicationMainForm.Opacity = 1;

            Application.EnableVisualStyles();

            Application.Run(ApplicationMainForm);
        }

        private void DuplicateSessionLayout(string layoutFilePath)
        {
            try
            {
                // Any existing backup is overwritten. A failed copy is only traced, and the main
                // file is still loaded afterwards.
                File.Copy(layoutFilePath, (layoutFilePath + ".copy"), true);
            }
            catch (Exception ex)
            {
                BarKeeperTraceMessage newExceptionMessage = new BarKeeperTraceMessage(Resources.CopySessionFile + " " + ex.ToString());
                newExceptionMessage.Submit();
            }
        }

        private void DeleteDuplicatedSessionLayout(string layoutFilePath)
        {
            try
            {
                // Deletes the backup made at startup once a close has run its save step; failures
                // are only traced.
                string sessionLayoutDuplicateFilePath = layoutFilePath + ".copy";

                if (File.Exists(sessionLayoutDuplicateFilePath))
                {
                    File.Delete(sessionLayoutDuplicateFilePath);
                }
            }
            catch (Exception ex)
            {
                BarKeeperTraceMessage newExceptionMessage = new BarKeeperTraceMessage(Resources.CopiedSessionFile + " " + ex.ToString());
                newExceptionMessage.Submit();
            }
        }

        private static void StartWithoutSessionLayout()
        {
            // The info message is always submitted. Outside embedding mode, a second one is
            // submitted and shown topmost.
            SessionLayoutInfoMessage newMissingSessionLayoutFileMessage = new SessionLayoutInfoMessage();
            newMissingSessionLayoutFileMessage.Submit();

            if (!CommandLineManager.Embedding)
            {
                SessionLayoutInfoMessage newMissingSessionLayoutMessage = new SessionLayoutInfoMessage();
                newMissingSessionLayoutMessage.Submit().TopMost().Display();
            }
        }

        private void ApplicationMainForm_Load(object sender, EventArgs e)
        {
            // When the form loads, its saved position, size and state are applied first, and then
            // floating panels are moved back onto the screen.
            LoadPartOfMainWindowSettings();
            ArrangePanelsFromScecondScreen();
        }

        private static void LoadPartOfMainWindowSettings()
        {
            // A saved Minimized state becomes Maximized, so the form never opens minimized.
            // Position and size come straight from the values SaveSettings wrote.
            applicationMainForm.WindowState = Settings.Default.MainFormWindowState == FormWindowState.Minimized
                ? FormWindowState.Maximized
                : Settings.Default.MainFormWindowState;
            applicationMainForm.Location = new System.Drawing.Point(Settings.Default.MainFormLocationX,
                        Settings.Default.MainFormLocationY);
            applicationMainForm.Width = Settings.Default.MainFormWidth;
            applicationMainForm.Height = Settings.Default.MainFormHeight;
               
        }

        private static void ArrangePanelsFromScecondScreen()
        {
            // This acts only when there is exactly one screen. A floating panel whose float
            // location lies outside the working area of the screen containing point (10, 10) is
            // moved to (10, 10). With two or more screens the method returns at once, and
            // positions stay as saved.
            if (Screen.AllScreens.Length != 1)
            {
                return;
            }
            foreach (DockPanel panel in GlobalDockManager.Panels)
            {
                if (panel.FloatForm != null)
                {
                    if (!Screen.GetWorkingArea(new System.Drawing.Point(10, 10)).Contains(panel.FloatLocation))
                    {
                        panel.FloatLocation = new System.Drawing.Point(10,10);
                    }
                }
            }
        }

        /// <summary>
        /// When this is set, a close that the application state manager answers with a message is
        /// not cancelled.
        /// </summary>
        internal bool IsStoppedByInvalidLicense { get; set; }

        private void ApplicationMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            InfoMessage newFormClosingMessage = new InfoMessage(Resources.ShutdownRequestInfoMessage);
            newFormClosingMessage.Submit();
            
            // A null answer from RequestApplicationStopping lets the close go ahead with saving.
            // Any returned message cancels the close unless IsStoppedByInvalidLicense is set.
            RawMessage receivedMessage = ApplicationStateManager.GetInstance().RequestApplicationStopping();
            
            if (receivedMessage == null)
            {
                // layoutPath is null when there is no user data folder. In that case neither the
                // save nor the backup deletion runs, but settings are still saved.
                string layoutPath = (userApplicationDataPath != null) ? Path.Combine(userApplicationDataPath, sessionLayoutFileName) : null;
                
                // A failed save cancels the close only when the user chose No in the question
                // dialog. Settings are still saved and the backup, where there is a user data
                // folder, is still deleted after that, even when the close has been cancelled.
                if ((userApplicationDataPath != null) && (!SaveLayoutAtShutdown(layoutPath))) 
                {
                    e.Cancel = true;
                }
                SaveSettings();
                if (layoutPath != null)
                {
                    DeleteDuplicatedSessionLayout(layoutPath);
                }
            }
            else
            {
                if (!IsStoppedByInvalidLicense)
                {
                    e.Cancel = true;
                }
            }
        }

        private void SaveSettings()
        {
            // Stores the form's position, size and window state; LoadPartOfMainWindowSettings
            // reads them back at the next load.
            Settings.Default.MainFormLocationX = applicationMainForm.Location.X;
            Settings.Default.MainFormLocationY = applicationMainForm.Location.Y;
            Settings.Default.MainFormWidth = applicationMainForm.Width;
            Settings.Default.MainFormHeight = applicationMainForm.Height;
            Settings.Default.MainFormWindowState = applicationMainForm.WindowState;
            Settings.Default.Save();
        }
        #endregion
        
        #region Methods concerning shut down of BarKeeper
        public void Stop()
        {
            // The flag is set before Close, so code that runs during closing can read
            // ClosedByAutomation. Stop clears the flag and StopByAutomation sets it.
            closedByAutomation = false;
            ApplicationMainForm.Close();
        }
        
        public void StopByAutomation()
        {
            closedByAutomation = true;
            ApplicationMainForm.Close();
        }
        #endregion
        
        #region Method concerning licensing of BarKeeper
        public bool GetActualState()
        {
            // Returns the validity of the highest held license, or false when no license is held.
            LicenseObject licenseObject = torneTec.SystemDesk.LMCouple.LMCouple.GetHighestHeldLicense();

			if (licenseObject != null)
			{
				return licenseObject.LicenseIsValid;		
			}
			else
			{
				return false;
			}
        }
        #endregion

        #region Method concerning associated windows of BarKeeper
        #endregion

        #region BarKeeper interface methods concerning internal instances
        /// <summary>
        /// Gets the array of windows.
        /// </summary>
        /// <value>The windows.</value>
        public IDynamicWindows Windows
        {
            // These interface properties return the same instances as the typed properties above.
            get { return DynamicWindowCollection; }
        }

        /// <summary>
        /// Gets the collection which contains all toolbars.
        /// </summary>
        /// <value>The toolbars.</value>
        public IToolbars Toolbars
        {
            get { return ToolbarsCollection; }
        }

        /// <summary>
        /// Gets the collection which contains all menu items.
        /// </summary>
        /// <value>The menu.</value>
        public IMenu Menu
        {
            get { return MenuCollection; }
        }

        /// <summary>
        /// Gets the collection which contains all statusbar items.
        /// </summary>
        /// <value>The statusbar.</value>
        public IStatusbar Statusbar
        {
            get { return StatusbarCollection; }
        }

        /// <summary>
        /// Gets the collection which contains all GUI commands.
        /// </summary>
        /// <value>The gui commands.</value>
        public IGuiCommands GuiCommands
        {
            get { return GuiCommandsCollection; }
        }

        /// <summary>
        /// Gets the collection which represents main window of the application.
        /// </summary>
        /// <value>The application window.</value>
        public IApplicationWindow ApplicationWindow
        {
            get { return ApplicationMainWindow; }
        }


        public IContextMenuHelper ContextMenuHelper
        {
            get { return ContextMenus; }
        }
        #endregion

        /// <summary>
        /// Attaches to main form.
        /// </summary>
        /// <param name="window">The window that should be attached.</param>
        public void AttachToMainForm(System.Windows.Window window)
        {
            // Sets the WPF window's owner to the main form's native handle, so the WPF window
            // stays above the main form and is minimized and closed along with it.
            WindowInteropHelper helper = new WindowInteropHelper(window);
            helper.Owner = ApplicationMainForm.Handle;
        }

        /// <summary>
        /// CustomGuiCommandsEventHandler ist called to customize the GuiCommands.
        /// </summary>
        public event CustomGuiCommandsEventHandler RequestCustomGuiCommands;
        internal void FireRequestCustomGuiCommands(CustomGuiCommandsEventArgs customGuiEventArgs)
        {
            // Handlers are called with this part as the sender; when there are no subscribers,
            // nothing happens.
            if (RequestCustomGuiCommands != null)
            {
                RequestCustomGuiCommands(this, customGuiEventArgs);
            }
        }
    }
}
