/*
 * Builds and runs the application's menus, toolbars, statusbar and MDI window commands on top of
 * an included BarKeeperPart, which holds the bar manager, menu, toolbar and command collections.
 * InitializeComponents reads CommandStructure.xml from the application's bin folder and validates
 * it against an embedded schema. It then turns the file's GuiCommands, MenuItems and Toolbars
 * sections into commands, nested menu items and toolbar buttons, and places each menu item with a
 * decimal position that uses two digits per nesting level. PrepareToStart adds custom tool
 * commands that other parts request and wires the fixed commands to handlers through fields, and
 * StartupCompleted sorts and builds the bars and restores the statusbar, workbook mode and visual
 * style from user settings. These calls must come in that order, because each step reads fields
 * and items created by the earlier ones; the project lifecycle overrides close all MDI windows
 * before a project is opened, created or closed.
 */
using DevExpress.XtraBars.Customization;
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Components.BarKeeper.Internal;
using torneTec.SystemDesk.Components.Internal.Windows;
using torneTec.SystemDesk.Core;
using System;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using torneTec.SystemDesk.Components.Properties;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml;
using BarKeeper.Interfaces.Exceptions;
using torneTec.SystemDesk.CommandStructure;
using BarKeeper.Interfaces;
using torneTec.SystemDesk.Components.BarKeeper.Messages;
namespace torneTec.SystemDesk.Components
{
    /// <summary>
    /// Implements the BarKeeper component which manages the menus, toolbars, statusbar and windows of the application.
    /// </summary>
    public class BarKeeperComponent : ComponentBase
    {
        #region Port capsule classes
        //----------------------------------------------------------------------------
        // Port capsule classes
        // Include one class for each provided port or port array.
        //----------------------------------------------------------------------------

        #region --- Port capsule class for the BarKeeper port ---

        /// <summary>
        /// Port capsule class for providing service implementations
        /// </summary>
        public class BarKeeperPort : MultiPort<IBarKeeper>
        {
            /// <summary>
            /// The BarKeeper interface
            /// </summary>
            public IBarKeeper BarKeeper { get { return Interface0; } }

            /// <summary>
            /// The private constructor and GetInstance make this port a lazily created single
            /// object; because the field is static, every BarKeeperComponent shares the same port.
            /// </summary>
            private BarKeeperPort() { }
            static BarKeeperPort instance;
            internal static BarKeeperPort GetInstance()
            {
                if (instance == null)
                {
                    instance = new BarKeeperPort();
                };
                return instance;
            }

        }

        /// <summary>
        /// Gets the port providing the service implementation for the BarKeeper interface.
        /// </summary>
        public BarKeeperPort PpBarKeeper { get { return BarKeeperPort.GetInstance(); } }

        #endregion

        #region --- Port capsule class for the  provided role 'RunnableAdmin.Provided' (default) port ---

        /// <summary>
        /// Port capsule class for providing service implementations
        /// </summary>
        public class RunnableAdminPort : MultiPort<IRunnableAdmin>
        {

            /// <summary>
            /// The RunnableAdmin interface
            /// </summary>
            public IRunnableAdmin RunnableAdmin { get { return Interface0; } }

            /// <summary>
            /// Same lazy single-instance pattern as BarKeeperPort: the static field is filled on
            /// the first GetInstance call and returned on every later one.
            /// </summary>
            private RunnableAdminPort() { }
            static RunnableAdminPort instance;
            internal static RunnableAdminPort GetInstance()
            {
                if (instance == null)
                {
                    instance = new RunnableAdminPort();
                };
                return instance;
            }


        }

        /// <summary>
        /// Gets the port providing the service implementation for the RunnableAdmin interface.
        /// </summary>
        public RunnableAdminPort PpRunnableAdmin { get { return RunnableAdminPort.GetInstance(); } }

        #endregion

        #endregion

        #region BarKeeperComponent implementation

        //----------------------------------------------------------------------------
        // Type overrides for replacing the base class defaults
        //----------------------------------------------------------------------------


        /// <summary>
        /// (ComponentFoundation default) No provided connections are established.
        /// </summary>
        protected override void ConnectProvidedInternal()
        {
        }

        /// <summary>
        /// (ComponentFoundation default) No required connections are established.
        /// </summary>
        protected override void ConnectRequiredInternal()
        {
        }


        /// <summary>
        /// (ComponentFoundation default) No multi ports are created.
        /// </summary> 
        protected override void CreateMultiPorts()
        {
        }





        /// <summary>
        /// (ComponentFoundation specific) Creates the parts that are included into the Component.
        /// </summary>
        protected override void CreateParts()
        {

            // === includedAttribute: BarKeeperPart ===

            barKeeper = CreateIncludedComponentPart<BarKeeperPart, IRunnableAdmin, IBarKeeper>();

        }


        #region --- BarKeeperPart part ---

        /// <summary>
        /// Assigned in CreateParts; nearly every member below reaches the part through
        /// BarKeeperPart, so CreateParts must run before InitializeComponents and the later
        /// lifecycle calls.
        /// </summary>
        private BarKeeperPart barKeeper;
        private BarKeeperPart BarKeeperPart { get { return barKeeper; } }
        #endregion


        //----------------------------------------------------------------------------
        // Implementation of abstract base class methods
        //----------------------------------------------------------------------------

        /// <summary>
        /// (ComponentFoundation specific) InitializeComponents of all included Components
        /// </summary>
        public override void InitializeComponents()
        {
            // The part's internals, including ApplicationMainForm, must exist before the MDI
            // activation handler is attached and before any menu or toolbar is built.
            BarKeeperPart.InitializeBarKeeperInternals();
            BarKeeperPart.ApplicationMainForm.MdiChildActivate += ApplicationMainForm_MdiChildActivate;
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ValidationType = ValidationType.Schema;
            settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessSchemaLocation;
            settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
            // The embedded schema text is wrapped in a UTF-8 stream so XmlReader can read it;
            // adding it to the settings consumes this reader, which is why a second reader is
            // built below for the XDocument validation.
            XmlReader xsdReader = XmlReader.Create(new MemoryStream(Encoding.UTF8.GetBytes(Properties.Resources.CommandStructure)));
            settings.Schemas.Add("http://tempuri.org/CommandStructure.xsd", xsdReader);

            // ReportValidationWarnings routes warnings to valHandler too, and valHandler throws on
            // every event, so a warning stops initialization just as an error does.
            settings.ValidationEventHandler += valHandler;

            // The command structure file sits in the bin folder under
            // EnvironmentManager.ApplicationRoot and is checked against the embedded schema while
            // it is read.
            XmlReader documentReader = XmlReader.Create(EnvironmentManager.ApplicationRoot + @"\bin\CommandStructure.xml", settings);
            XmlSchemaSet chameleonValidator = new XmlSchemaSet();
            
            xsdReader = XmlReader.Create(new MemoryStream(Encoding.UTF8.GetBytes(Properties.Resources.CommandStructure)));
            // Passing null as the target namespace makes XmlSchemaSet use the namespace declared
            // inside the schema itself; this set serves the second validation of the loaded tree.
            chameleonValidator.Add(null, xsdReader);
            // The file is closed once it is loaded, and also when its validation fails.
            XDocument doc;
            using (documentReader)
            {
                doc = XDocument.Load(documentReader);
            }
            // The loaded tree is validated again, now as an XDocument, with the same throwing
            // handler.
            doc.Validate(chameleonValidator, valHandler);
            // All later element lookups use the root's own namespace, so they match whatever
            // namespace the file declares.
            XNamespace xns = doc.Root.Name.Namespace;
            // Captions, resource-sourced texts and icon names in the XML are keys into this
            // resource set of the CommandStructure assembly, not literal display text.
            ResourceManager resMan = new ResourceManager("torneTec.SystemDesk.CommandStructure.Properties.Resources", Assembly.GetAssembly(typeof(torneTec.SystemDesk.CommandStructure.Properties.Resources)));

            // Menus are built before toolbars because CreateCommand creates the GuiCommands while
            // menu items are made, and CreateToolbars only looks commands up by key.
            CreateMainMenus(resMan, doc, xns);
            List<XElement> toolbars = doc.Root.Element(xns + "Toolbars").Descendants(xns + "Toolbar").ToList();
            CreateToolbars(xns, resMan, toolbars);
        }

        /// <summary>
        /// Attached in InitializeComponents but reads the close commands that PrepareToStart
        /// assigns, so it expects PrepareToStart to have run before an MDI child is activated.
        /// </summary>
        private void ApplicationMainForm_MdiChildActivate(object sender, EventArgs e)
        {
            // Both close commands are enabled only while some MDI child is active;
            // MdiChildActivate also fires when a child closes, so closing the last one disables
            // them again.
            if (BarKeeperPart.ApplicationMainForm.ActiveMdiChild != null)
            {
                commandCloseActiveWindow.Enabled = true;
                commandCloseAllWindows.Enabled = true;
            }
            else
            {
                commandCloseActiveWindow.Enabled = false;
                commandCloseAllWindows.Enabled = false;
            }
        }

        /// <summary>
        /// These fields are filled in PrepareToStart and read later by event handlers,
        /// SwitchWorkbookMode and the startup code; they are null until then.
        /// </summary>
        IGuiCommand commandCascade;
        IGuiCommand commandTileHorizontal;
        IGuiCommand commandTileVertical;
        IStandardMenuItem cascade;
        IStandardMenuItem workbookMode;
        IStandardMenuItem statusbar;
        IGuiCommand commandCloseActiveWindow;
        IGuiCommand commandCloseAllWindows;
        IStandardMenuItem office2000MenuItem;
        IStandardMenuItem office2003MenuItem;
        IStandardMenuItem officeXPMenuItem;
        IStandardMenuItem windowsXPMenuItem;

        /// <summary>
        /// (ComponentFoundation specific) Start the configured GUI service providers and perform what is necessary to run the Component.
        /// </summary>
        public override void PrepareToStart()
        {
            // Other parts can supply custom tool commands before the fixed commands are wired, and
            // CreateCustomMenuItems adds them to menus and toolbars at once.
            CustomGuiCommandsEventArgs customGuiEventArgs = new CustomGuiCommandsEventArgs();
            BarKeeperPart.FireRequestCustomGuiCommands(customGuiEventArgs);
            CreateCustomMenuItems(customGuiEventArgs);
            // The four visual style items are kept in fields so the style handlers and
            // AdjustAppearanceAtStartup can keep exactly one of them checked.
            office2000MenuItem = BarKeeperPart.Menu.MenuItems.GetStandardMenuItem("ToolsOffice2000MenuItem");
            office2003MenuItem = BarKeeperPart.Menu.MenuItems.GetStandardMenuItem("ToolsOffice2003MenuItem");
            officeXPMenuItem = BarKeeperPart.Menu.MenuItems.GetStandardMenuItem("ToolsOfficeXPMenuItem");
            windowsXPMenuItem = BarKeeperPart.Menu.MenuItems.GetStandardMenuItem("ToolsWindowsXPMenuItem");
            // BarKeeperPart fills the recent projects drop-down from its MRU list, not from the
            // XML.
            IDropDownMenuItem menuItem = BarKeeperPart.Menu.MenuItems.GetDropDownMenuItem("FileRecentProjectsMenuItem");
            BarKeeperPart.AssignMRUBarListItemToDropDownMenuItem(menuItem as DropDownMenuItem);


            // Every key looked up in this method must match an item or command name from
            // CommandStructure.xml, because those objects were created from it during
            // InitializeComponents.
            IGuiCommand commandExit = BarKeeperPart.GuiCommands.GetGuiCommand("FileExitGuiCommand");
            commandExit.Enabled = true;
            commandExit.PrimaryEventHandler += ExitMenuItem_Click;
            IStandardMenuItem menuExit = BarKeeperPart.Menu.MenuItems.GetStandardMenuItem("FileExitMenuItem");

            IGuiCommand commandStatusbar = BarKeeperPart.GuiCommands.GetGuiCommand("ViewStatusbarGuiCommand");
            commandStatusbar.PrimaryEventHandler += CommandStatusbar_Click;
            commandStatusbar.Enabled = true;
            statusbar = BarKeeperPart.Menu.MenuItems.GetStandardMenuItem("ViewStatusbarMenuItem");
            // Changes to statusbar visibility that do not come through the menu command still
            // update the check mark through Statusbar_VisibleChanged.
            BarKeeperPart.Statusbar.VisibleChanged += Statusbar_VisibleChanged;

            IDropDownMenuItem menuToolbars = BarKeeperPart.Menu.MenuItems.GetDropDownMenuItem("ViewToolbarsMenuItem");
            BarKeeperPart.AssignToolbarListToDropDownMenuItem(menuToolbars as DropDownMenuItem);

            IDropDownMenuItem menuControlbars = BarKeeperPart.Menu.MenuItems.GetDropDownMenuItem("ViewControlbarsMenuItem");
            BarKeeperPart.AssignControlbarsMenuToDropDownMenuItem(menuControlbars as DropDownMenuItem);

            IGuiCommand commandAutohide = BarKeeperPart.GuiCommands.GetGuiCommand("ViewAutoHideControlbarGuiCommand");
            commandAutohide.Enabled = true;
            commandAutohide.PrimaryEventHandler += AutoHideGuiCommand_PrimaryEventHandler;
            IStandardMenuItem menuAutohide = BarKeeperPart.Menu.MenuItems.GetStandardMenuItem("ViewAutoHideMenuItem");

            IDropDownMenuItem menuVisualStyles = BarKeeperPart.Menu.MenuItems.GetDropDownMenuItem("ViewVisualStylesMenuItem");
            

            IGuiCommand commandOffice2000 = BarKeeperPart.GuiCommands.GetGuiCommand("ViewOffice2000GuiCommand");
            commandOffice2000.PrimaryEventHandler += CommandOffice2000_PrimaryEventHandler;
            commandOffice2000.Enabled = true;

            IGuiCommand commandOffice2003 = BarKeeperPart.GuiCommands.GetGuiCommand("ViewOffice2003GuiCommand");
            commandOffice2003.PrimaryEventHandler += CommandOffice2003_PrimaryEventHandler;
            commandOffice2003.Enabled = true;

            IGuiCommand commandOfficeXP = BarKeeperPart.GuiCommands.GetGuiCommand("ViewOfficeXPGuiCommand");
            commandOfficeXP.PrimaryEventHandler += CommandOfficeXP_PrimaryEventHandler;
            commandOfficeXP.Enabled = true;

            IGuiCommand commandWindowsXP = BarKeeperPart.GuiCommands.GetGuiCommand("ViewWindowsXPGuiCommand");
            commandWindowsXP.PrimaryEventHandler += CommandWindowsXP_PrimaryEventHandler;
            commandWindowsXP.Enabled = true;

            IGuiCommand commandResetLayout = BarKeeperPart.GuiCommands.GetGuiCommand("ViewResetLayoutGuiCommand");
            commandResetLayout.Enabled = true;
            commandResetLayout.PrimaryEventHandler += ResetLayoutGuiCommand_PrimaryEventHandler;
            IStandardMenuItem menuResetLayout = BarKeeperPart.Menu.MenuItems.GetStandardMenuItem("ViewResetLayoutMenuItem");

            IGuiCommand commandCustomize = BarKeeperPart.GuiCommands.GetGuiCommand("ToolsCustomizeGuiCommand");
            commandCustomize.PrimaryEventHandler += CommandCustomize_Click;
            commandCustomize.Enabled = true;
            IStandardMenuItem menuCustomize = BarKeeperPart.Menu.MenuItems.GetStandardMenuItem("ToolsCustomizeMenuItem");

            commandCloseActiveWindow = BarKeeperPart.GuiCommands.GetGuiCommand("WindowCloseActiveGuiCommand");
            commandCloseActiveWindow.PrimaryEventHandler += CommandCloseActiveWindow_Click;
            // Both close commands start disabled, and ApplicationMainForm_MdiChildActivate
            // switches them as windows become active or close.
            commandCloseActiveWindow.Enabled = false;
            IStandardMenuItem menuCloseActiveWindow = BarKeeperPart.Menu.MenuItems.GetStandardMenuItem("WindowCloseActiveMenuItem");

            commandCloseAllWindows = BarKeeperPart.GuiCommands.GetGuiCommand("WindowCloseAllGuiCommand");
            commandCloseAllWindows.PrimaryEventHandler += CommandCloseAllWindows_Click;
            commandCloseAllWindows.Enabled = false;
            IStandardMenuItem menuCloseAllWindows = BarKeeperPart.Menu.MenuItems.GetStandardMenuItem("WindowCloseAllMenuItem");

            // Cascade and tile commands are kept in fields and get no Enabled value here;
            // SwitchWorkbookMode sets them in StartupCompleted from the saved workbook mode.
            commandCascade = BarKeeperPart.GuiCommands.GetGuiCommand("WindowCascadeGuiCommand");
            commandCascade.PrimaryEventHandler += CommandCascade_Click;
            cascade = BarKeeperPart.Menu.MenuItems.GetStandardMenuItem("WindowCascadeMenuItem");
            commandTileHorizontal = BarKeeperPart.GuiCommands.GetGuiCommand("WindowTileHorizontalGuiCommand");
            commandTileHorizontal.PrimaryEventHandler += CommandTileHorizontal_Click;
            IStandardMenuItem tileHorizontal = BarKeeperPart.Menu.MenuItems.GetStandardMenuItem("WindowTileHorizontalMenuItem");
            commandTileVertical = BarKeeperPart.GuiCommands.GetGuiCommand("WindowTileVerticalGuiCommand");
            commandTileVertical.PrimaryEventHandler += CommandTileVertical_Click;
            IStandardMenuItem tileVertical = BarKeeperPart.Menu.MenuItems.GetStandardMenuItem("WindowTileVerticalMenuItem");

            // The workbook mode command stays enabled; its menu item is kept in a field so
            // SwitchWorkbookMode can set its check mark.
            IGuiCommand commandWorkbookMode = BarKeeperPart.GuiCommands.GetGuiCommand("WindowWorkbookModeGuiCommand");
            commandWorkbookMode.PrimaryEventHandler += CommandWorkbookMode_Click;
            commandWorkbookMode.Enabled = true;
            workbookMode = BarKeeperPart.Menu.MenuItems.GetStandardMenuItem("WindowWorkbookModeMenuItem");
        }

        /// <summary>
        /// Adds new buttons to the custom toolbar for the custom guicommands and adds new menu items for the custom guicommands
        /// </summary>
        /// <param name="customGuiEventArgs">The requested custom gui command configurations</param>
        private void CreateCustomMenuItems(CustomGuiCommandsEventArgs customGuiEventArgs)
        {
            // Each entry maps a drop-down menu item key to a tool set, and the drop-down's numeric
            // position sets both the category of the new commands and the positions of the new
            // child items.
            foreach (var keyEntry in customGuiEventArgs.GuiCommandConfigurations)
            {
                try
                {
                    IDropDownMenuItem dropDownItem = BarKeeperPart.MenuCollection.MenuItems.GetDropDownMenuItem(keyEntry.Key);
                    //ommit the last digit
                    int exponent = (int)Math.Floor(Math.Log10(dropDownItem.Position));
                    //divide by exponent
                    int divisor = (int)Math.Pow(10, (exponent - 1));

                    // exponent is the digit count minus one, and divisor keeps the two leading
                    // digits, so parentMask is the main menu position above the drop-down. For
                    // example, position 20300 gives exponent 4, divisor 1000, floor(20.3) = 20 and
                    // parentMask 20000, the same kind of value that CreateMainMenus passes as
                    // category.
                    int parentMask = (int)(Math.Floor(dropDownItem.Position / (decimal)divisor) * divisor);

                    CustomToolSetConfig keyValuePairConfig = customGuiEventArgs.GuiCommandConfigurations[keyEntry.Key];
                    List<CustomGuiCommandConfig> currentKeyEntryConfigs = keyValuePairConfig.GuiCommandConfigs;
                    // The toolbar named by the tool set must exist, and it gets one button for
                    // each custom command.
                    IToolbar currentToolbar = BarKeeperPart.Toolbars.GetToolbar(customGuiEventArgs.GuiCommandConfigurations[keyEntry.Key].ToolbarName);
                    Buttons currentButtonsCollection = (Buttons)currentToolbar.Buttons;
                    for (int i = 0; i < currentKeyEntryConfigs.Count; i++)
                    {
                        CustomGuiCommandConfig currentToolsetConfig = currentKeyEntryConfigs[i];
                        GuiCommands currentGuiCommandsCollection = (GuiCommands)BarKeeperPart.GuiCommands;
                        // A tool without its own icon gets a default bitmap from the component's
                        // resources.
                        Image icon = currentToolsetConfig.CommandIcon ?? new Bitmap(Resources._030203_16);
                        Keys keys = Keys.None;
                        // If Keys does not parse, TryParse leaves keys at its default, Keys.None,
                        // so the command has no shortcut instead of failing.
                        Enum.TryParse(currentToolsetConfig.Keys, out keys);
                        // The command name is Prefix, then the zero-based index, then Postfix, and
                        // its category is parentMask.
                        IGuiCommand currentGuiCommand = currentGuiCommandsCollection.CreateOrGet(keyValuePairConfig.Prefix + i + keyValuePairConfig.Postfix, currentToolsetConfig.Caption, currentToolsetConfig.ToolTip, currentToolsetConfig.Description, parentMask, icon, keys);
                        int level = GetCurrentLevel(dropDownItem.Position);
                        // With min 0 and max exponent/2, GetPosition adds (i + 1) one digit pair
                        // below the drop-down's level. For example, for 20300 the level is 2 and
                        // exponent/2 is 2, so the power used is 10^((2 - 2) * 2) = 1 and the items
                        // land at 20301, 20302 and so on.
                        int position = GetPosition(dropDownItem.Position, (exponent / 2), 0, level, (i + 1));
                        MenuItems menu = (MenuItems)BarKeeperPart.Menu.MenuItems;

                        menu.CreateOrGetStandardMenuItem(currentToolsetConfig.Caption, position, currentGuiCommand);

                        // The button key is the prefix and index followed by _Button, the pattern
                        // StartupCompleted matches for keys starting with Tools_ when it enables
                        // buttons on ToolsToolbar.
                        IButton currentButton = currentButtonsCollection.CreateOrGetStandardButton(keyValuePairConfig.Prefix + i + "_Button", currentGuiCommand, false);

                        currentButton.GuiCommand.Enabled = true;
                    }
                    // A toolbar that receives custom buttons is made visible, even if the XML
                    // declared it hidden.
                    if (!currentToolbar.Visible)
                    {
                        currentToolbar.Visible = true;
                    }
                }
                catch (Exception e)
                {
                    // A failure in one entry, such as a missing drop-down or toolbar, leaves the
                    // whole loop as a CustomToolGenerationException naming that key, so later
                    // entries are not processed.
                    throw new CustomToolGenerationException(string.Format(Resources.ExceptionCustomToolGenerationFailure, keyEntry.Key), e);
                }

            }
        }

        /// <summary>
        /// Determines at which sublevel the position is
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        private int GetCurrentLevel(int position)
        {
            // i grows while the IEEE remainder of position by 10^(2i) stays below 1. For example,
            // for 20300 the remainder by 1 is 0 and by 100 is 0, but by 10000 it is 300, so the
            // result is 2.
            int i = 0;
            for (; Math.IEEERemainder(position, Math.Pow(10, (i * 2))) < 1; i++) ;
            return i;
        }

        /// <summary>
        /// Create Main Menus from Resource CommandStructure
        /// </summary>
        private void CreateMainMenus(ResourceManager resMan, XDocument commandStructureDoc, XNamespace xns)
        {
            try
            {
                // maxLevel is the deepest nesting of any menu item and minLevel the deepest
                // nesting of a main menu, both counted in ancestor elements; their difference is
                // the number of two-digit groups that positions need below the main menu digits.
                int maxLevel = commandStructureDoc.Root.Descendants(xns + "StandardMenuItem").Union(commandStructureDoc.Root.Descendants(xns + "DropDownMenuItem")).
                                                                       Max(e => e.Ancestors().Count());

                int minLevel = commandStructureDoc.Root.Descendants(xns + "MainMenuItem").Max(e => e.Ancestors().Count());
                IEnumerable<XElement> mainMenus = commandStructureDoc.Root.Element(xns + "MenuItems").Descendants(xns + "MainMenuItem");

                MenuItems menuCollection = (MenuItems)this.BarKeeperPart.Menu.MenuItems;
                foreach (XElement mainMenu in mainMenus)
                {
                    // Main menus get the base 10^(2 * (maxLevel - minLevel)) plus their index
                    // times the same power, where the index counts preceding sibling elements of
                    // any kind. For example, with maxLevel 4 and minLevel 2 the base is 10000, so
                    // the first main menu lands at 10000 and the second at 20000.
                    int position = GetPosition((int)Math.Pow(10, ((maxLevel - minLevel) * 2)), maxLevel, minLevel, minLevel, mainMenu.ElementsBeforeSelf().Count());
                    // Main menu captions are resource keys, and ResourceManager.GetString returns
                    // null for a key it does not know.
                    IMainMenuItem mainMenuItem = menuCollection.CreateOrGetMainMenuItem(mainMenu.Attribute("Name").Value,
                        resMan.GetString(mainMenu.Attribute("Caption").Value), position);
                    mainMenuItem.BeginGroup = false;
                    // The full GuiCommand list is read again for each main menu and passed down,
                    // so each StandardMenuItem can find its command by name.
                    List<XElement> commands = commandStructureDoc.Root.Element(xns + "GuiCommands").Descendants(xns + "GuiCommand").ToList();
                    // The main menu's position is passed as both parent position and category, so
                    // every command under it shares that category value.
                    CreateMenuItems(resMan, mainMenu, commands, maxLevel, minLevel, position, position);

                }
            }
            catch (Exception ex)
            {
                // Any failure below, including those already wrapped by CreateMenuItems, comes out
                // as a MenuItemNotFoundException with the original as its inner exception.
                throw new MenuItemNotFoundException("Failure on Menu creation: {0}", ex);
            }
        }

        /// <summary>
        /// Creates toolbars from the command structure
        /// </summary>
        private void CreateToolbars(XNamespace xns, ResourceManager resMan, IEnumerable<XElement> xToolbars)
        {
            foreach (var toolBar in xToolbars)
            {
                try
                {
                    string strKey = toolBar.Attribute("Name").Value;
                    string strValue = resMan.GetString(toolBar.Attribute("Caption").Value);
                    // Docked and Visible are required attributes parsed with bool.Parse, so any
                    // value other than true or false, in any letter case, throws and stops this
                    // toolbar.
                    bool isDocked = bool.Parse(toolBar.Attribute("Docked").Value);
                    bool isVisible = bool.Parse(toolBar.Attribute("Visible").Value);

                    IToolbar currentToolbar = BarKeeperPart.Toolbars.CreateOrGet(strKey, strValue, isDocked, isVisible);
                    List<XElement> buttonsList = toolBar.Elements(xns + "StandardButton").ToList();
                    foreach (var button in buttonsList)
                    {
                        string strButtonKey = button.Attribute("Name").Value;
                        bool beginGroup = bool.Parse(button.Attribute("BeginGroup").Value);
                        String guiCommandKey = GetXValueString(button, "GuiCommandKey", resMan);
                        var buttCol = (Buttons)currentToolbar.Buttons;
                        // The button is bound to a command found by key in
                        // BarKeeperPart.GuiCommands, which was filled while the menus were
                        // created.
                        buttCol.CreateOrGetStandardButton(strButtonKey, BarKeeperPart.GuiCommands[guiCommandKey], beginGroup);
                        
                    }
                }
                catch (Exception e)
                {
                    // The exception carries the failing toolbar's XML, and because the throw
                    // leaves the loop, no later toolbar is created.
                    throw new ToolbarNotFoundException(string.Format("Failure on toolbar creation: {0}", toolBar), e);
                }
            }
        }

        /// <summary>
        /// Creates menu items recursively
        /// </summary>
        private void CreateMenuItems(ResourceManager resMan, XElement mainMenu, List<XElement> commands, int maxLevel, int minLevel, int position, int category)
        {
          try
          {
            foreach (var newMenuItem in mainMenu.Elements())
            {
              // Nesting depth counts every ancestor up to the root, the same measure used for
              // maxLevel and minLevel.
              int currLevel = newMenuItem.Ancestors().Count();

              int localPosition = newMenuItem.ElementsBeforeSelf().Count();

              // The sibling index is one-based here, while main menus get their extra unit from
              // the base instead. For example, with max 4 and min 2, the first child of main menu
              // 10000 (level 3) lands at 10000 + 1 * 10^2 = 10100, and its first child (level 4)
              // at 10101.
              int currPosition = GetPosition(position, maxLevel, minLevel, currLevel, localPosition + 1);
              
              String strKey = newMenuItem.Attribute("Name").Value;
              MenuItems menuCollection = (MenuItems)this.BarKeeperPart.Menu.MenuItems;
              // Only the two item kinds below are handled, and any other child element is skipped.
              switch (newMenuItem.Name.LocalName)
              {
                case "StandardMenuItem":
                  {
                    String guiKey = GetXValueString(newMenuItem, "GuiCommandKey", resMan);
                    // The GuiCommand element whose Name equals the item's GuiCommandKey becomes a
                    // command; First throws if none matches, and the catch below wraps that.
                    IGuiCommand newGuiCommand = CreateCommand((commands.First(c => GetXValueString(c, "Name", resMan).Equals(guiKey))), category, resMan);

                    IStandardMenuItem standardMenuItem = menuCollection.CreateOrGetStandardMenuItem(strKey, currPosition,
                       newGuiCommand);
                    // BeginGroup is optional on menu items, unlike toolbar buttons, where it is
                    // always parsed.
                    if (newMenuItem.Attribute("BeginGroup") != null)
                    {
                      standardMenuItem.BeginGroup = bool.Parse(
                        newMenuItem.Attribute("BeginGroup").Value);
                    }

                    break;
                  }

                case "DropDownMenuItem":
                  {
                    String localizedString = resMan.GetString(newMenuItem.Attribute("Caption").Value);
                    IDropDownMenuItem newDropDownItem = menuCollection.CreateOrGetDropDownMenuItem(strKey, localizedString, currPosition);
                    if (newMenuItem.Attribute("BeginGroup") != null)
                    {
                      newDropDownItem.BeginGroup = bool.Parse(
                        newMenuItem.Attribute("BeginGroup").Value);
                    }
                    // The recursion passes this item's position as the new parent, so its children
                    // fill the next lower digit pair, while the category stays the main menu's
                    // position.
                    CreateMenuItems(resMan, newMenuItem, commands, maxLevel, minLevel, currPosition, category);
                    break;
                  }
              }
            }
          }
          catch (Exception ex)
          {
            // Each recursion level wraps the exception again, so an error deep in the tree arrives
            // nested once for each enclosing drop-down and once more in CreateMainMenus.
            throw new MenuItemNotFoundException("Error creating Menu in Main Menu " + mainMenu, ex);
          }
        }

        /// <summary>
        /// Calculates the current position for a menuitem or toolbar (first digits are always index of maincommand)
        /// </summary>
        /// <param name="parent">position of parent</param>
        /// <param name="max">maxlevel of nesting</param>
        /// <param name="min">minlevel of nesting</param>
        /// <param name="level">current level of nesting</param>
        /// <param name="position">position of this menuitem or toolbar</param>
        /// <returns></returns>
        private int GetPosition(int parent, int max, int min, int level, int position)
        {
            // Each level owns two decimal digits, so an index above 99 cannot be encoded and is
            // rejected.
            if (position > 99)
            {
                throw new CommandStructureInvalidException("Position too large");
            }
            int offset = (max - min);
            // The power is 2 * (number of levels below this one), so level == min uses the highest
            // group and level == max adds to the units. For example, parent 10100 with max 4, min
            // 2, level 4 and position 3 gives 10100 + 3 * 10^0 = 10103.
            int currentPosition = (parent + (position * (int)Math.Pow(10, (((offset - (level - min))) * 2))));
            return currentPosition;
        }

        /// <summary>
        /// Creates the GuiCommand from the commandstructure
        /// </summary>
        /// <param name="xe"></param>
        /// <returns></returns>
        private IGuiCommand CreateCommand(XElement xe, int category, ResourceManager resMan)
        {
            XNamespace xns = xe.Name.Namespace;
            try
            {
                // The Name, Caption, TooltipText, Description, Icon and Shortcut child elements
                // must all be present; a missing one throws and is rethrown as a
                // CommandStructureInvalidException carrying the element's XML.
                String strName = GetXValueString(xe, "Name", resMan);
                String strCaption = GetXValueString(xe, "Caption", resMan);
                String toolTipText = GetXValueString(xe, "TooltipText", resMan);
                String description = GetXValueString(xe, "Description", resMan);
                Image icon = GetXValueImage(xe, "Icon", resMan);
                Keys shortcut = GetXValueKeys(xe, "Shortcut", resMan);

                GuiCommands gc = (GuiCommands)BarKeeperPart.GuiCommands;
                // category groups the command under the position of the main menu it was found in.
                IGuiCommand toReturn = gc.CreateOrGet(strName, strCaption, toolTipText, description, category, icon, shortcut);
                return toReturn;
            }
            catch (Exception e)
            {
              throw new CommandStructureInvalidException("Error in CreateCommand: " + xe, e);
            }
        }

        private String GetXValueString(XElement element, String valName, ResourceManager resMan)
        {
            // The value comes from a child element in the parent's namespace; a missing child
            // makes GetSourceAttribute throw NullReferenceException.
            XElement nameElement = element.Element(element.Name.Namespace + valName);
            XAttribute sourceAtt = GetSourceAttribute(nameElement);
            // Source equal to Resource makes the text a resource key, and any other or absent
            // Source returns the text itself.
            if (sourceAtt != null && sourceAtt.Value.Equals("Resource"))
            {
                return resMan.GetString(nameElement.Value);
            }
            else
            {
                return nameElement.Value;
            }          
        }

        private XAttribute GetSourceAttribute(XElement xElement)
        {
            XAttribute source = xElement.Attribute("Source");
            return source;
        }

        private Image GetXValueImage(XElement xe, String valName, ResourceManager resMan)
        {
            // Icon text is always treated as a resource name, with no Source check. GetObject
            // returns null for an unknown name, and the cast throws if the resource is not an
            // Image.
            String imageName = xe.Element(xe.Name.Namespace + valName).Value;
            Image img = (Image)resMan.GetObject(imageName);
            return img;
        }

        private Keys GetXValueKeys(XElement xe, String valName, ResourceManager resMan)
        {
            Keys keys = Keys.None;

            // Shortcut text such as Control|S is split on '|', and each part is parsed as a Keys
            // member name and OR-ed in, giving Keys.Control | Keys.S; an unknown or empty part
            // makes Enum.Parse throw.
            String strKeys = GetXValueString(xe,valName, resMan);
            List<String> groups = strKeys.Split('|').ToList();
            groups.ForEach(k => keys = keys | (Keys)Enum.Parse(typeof(Keys), k));
            return keys;
        }

        /// <summary>
        /// Serves both the reader settings and XDocument.Validate, and it throws whatever the
        /// severity, so the first warning or error ends InitializeComponents.
        /// </summary>
        private void valHandler(object sender, ValidationEventArgs e)
        {
            throw new CommandStructureInvalidException(e.Exception + " : " + e.Message);
        }

        /// <summary>
        /// Toggles the visibility of the statusbar and stores the new state in the settings.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommandStatusbar_Click(object sender, EventArgs e)
        {
            if (BarKeeperPart.Statusbar.Visible)
            {
                BarKeeperPart.Statusbar.Visible = false;
            }
            else
            {
                BarKeeperPart.Statusbar.Visible = true;
            }
            // The new state is saved at once so it survives a restart, and StartupCompleted reads
            // StatusbarMenuItemState back.
            statusbar.Checked = BarKeeperPart.Statusbar.Visible;
            torneTec.SystemDesk.Components.Properties.Settings.Default.StatusbarMenuItemState = BarKeeperPart.Statusbar.Visible;
            torneTec.SystemDesk.Components.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Keeps the menu check in step when other code shows or hides the statusbar.
        /// </summary>
        private void Statusbar_VisibleChanged(object sender, EventArgs e)
        {
            statusbar.Checked = BarKeeperPart.Statusbar.Visible;
        }

        private void AutoHideGuiCommand_PrimaryEventHandler(object sender, EventArgs e)
        {
            BarKeeperPart.AutoHide();
        }

        private void ResetLayoutGuiCommand_PrimaryEventHandler(object sender, EventArgs e)
        {
            DialogResultCode result = DialogResultCode.No;

            ResetLayoutQuestionMessage msg = new ResetLayoutQuestionMessage();

            // The question defaults to No, and only an explicit Yes changes anything.
            result = msg.Submit().SetDefaultButton(DialogResultCode.No).Display().DialogResult;
            
            if (result == DialogResultCode.Yes)
            {
                // Only PreviousAmountOfItems is reset to zero and saved; this handler does not
                // change the layout itself and then shows the info message.
                Properties.Settings.Default.PreviousAmountOfItems = 0;
                Properties.Settings.Default.Save();
                ResetLayoutInfoMessage infoMsg = new ResetLayoutInfoMessage();
                infoMsg.Submit().Display();
            }
        }

        private void CommandCustomize_Click(object sender, EventArgs e)
        {
            // Opens the bar manager's customization dialog; once StartupCompleted has run, the
            // CreateCustomizationForm handler supplies SDCustomizationForm.
            BarKeeperPart.GlobalBarManager.Customize();
        }

        #region Menu CommandHandlers

        private void ExitMenuItem_Click(object sender, EventArgs e)
        {
            // Exit stops the part instead of closing the main form directly.
            BarKeeperPart.Stop();
        }

        private void CommandCloseActiveWindow_Click(object sender, EventArgs e)
        {
            CloseActiveWindow();
        }

        /// <summary>
        /// Attempts to close the active window
        /// </summary>
        private static void CloseActiveWindow()
        {
            // Only the active MDI child is closed, and with no active child nothing happens.
            Form activeWindow = BarKeeperPart.ApplicationMainForm.ActiveMdiChild;
            if (activeWindow != null)
            {
                activeWindow.Close();
            }
        }

        private void CommandCloseAllWindows_Click(object sender, EventArgs e)
        {
            BarKeeperPart.CloseAllWindows();
        }

        private void CommandWorkbookMode_Click(object sender, EventArgs e)
        {
            // TabHeader visibility holds the current workbook mode, so a click inverts it.
            if (BarKeeperPart.Windows.TabHeader.Visible)
            {
                SwitchWorkbookMode(false);
            }
            else
            {
                SwitchWorkbookMode(true);
            }
            // The new mode is saved at once, and StartupCompleted restores it through
            // SwitchWorkbookMode.
            torneTec.SystemDesk.Components.Properties.Settings.Default.WorkbookModeState = BarKeeperPart.Windows.TabHeader.Visible;
            torneTec.SystemDesk.Components.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Switches the workbookmode
        /// </summary>
        /// <param name="state">New state</param>
        private void SwitchWorkbookMode(bool state)
        {
            // This needs the command and menu fields from PrepareToStart. In workbook mode the tab
            // header is shown and the cascade and tile commands are disabled, and outside it they
            // are enabled again.
            if (state)
            {
                BarKeeperPart.Windows.TabHeader.Visible = true;
                BarKeeperPart.UpdateTabHeaderToWorkbookMode();
                commandCascade.Enabled = false;
                commandTileHorizontal.Enabled = false;
                commandTileVertical.Enabled = false;
            }
            else
            {
                BarKeeperPart.Windows.TabHeader.Visible = false;
                commandCascade.Enabled = true;
                commandTileHorizontal.Enabled = true;
                commandTileVertical.Enabled = true;
            }

            // The menu check follows the actual TabHeader state, not the argument.
            workbookMode.Checked = BarKeeperPart.Windows.TabHeader.Visible;
        }

        private void CommandCascade_Click(object sender, EventArgs e)
        {
            BarKeeperPart.CascadeMdiWindows();
        }

        private void CommandTileHorizontal_Click(object sender, EventArgs e)
        {
            BarKeeperPart.TileHorizontalMdiWindows();
        }

        private void CommandTileVertical_Click(object sender, EventArgs e)
        {
            BarKeeperPart.TileVerticalMdiWindows();
        }

        private void CommandOffice2000_PrimaryEventHandler(object sender, EventArgs e)
        {
            // Each style handler applies its style, checks only its own menu item and stores the
            // style name in VisualStyle, using the same strings that AdjustAppearanceAtStartup
            // matches.
            BarKeeperPart.SetAppearanceStyle(AppearanceStyle.Office2000);
            office2000MenuItem.Checked = true;
            office2003MenuItem.Checked = false;
            officeXPMenuItem.Checked = false;
            windowsXPMenuItem.Checked = false;
            torneTec.SystemDesk.Components.Properties.Settings.Default.VisualStyle = AppearanceStyle.Office2000.ToString();
        }

        private void CommandOffice2003_PrimaryEventHandler(object sender, EventArgs e)
        {
            BarKeeperPart.SetAppearanceStyle(AppearanceStyle.Office2003);
            office2000MenuItem.Checked = false;
            office2003MenuItem.Checked = true;
            officeXPMenuItem.Checked = false;
            windowsXPMenuItem.Checked = false;
            torneTec.SystemDesk.Components.Properties.Settings.Default.VisualStyle = AppearanceStyle.Office2003.ToString();
        }

        private void CommandOfficeXP_PrimaryEventHandler(object sender, EventArgs e)
        {
            BarKeeperPart.SetAppearanceStyle(AppearanceStyle.OfficeXP);
            office2000MenuItem.Checked = false;
            office2003MenuItem.Checked = false;
            officeXPMenuItem.Checked = true;
            windowsXPMenuItem.Checked = false;
            torneTec.SystemDesk.Components.Properties.Settings.Default.VisualStyle = AppearanceStyle.OfficeXP.ToString();
        }

        private void CommandWindowsXP_PrimaryEventHandler(object sender, EventArgs e)
        {
            BarKeeperPart.SetAppearanceStyle(AppearanceStyle.WindowsXP);
            office2000MenuItem.Checked = false;
            office2003MenuItem.Checked = false;
            officeXPMenuItem.Checked = false;
            windowsXPMenuItem.Checked = true;
            torneTec.SystemDesk.Components.Properties.Settings.Default.VisualStyle = AppearanceStyle.WindowsXP.ToString();
        }
        #endregion

        #region Startup Configuration

        public override void StartupCompleted()
        {
            // The appearance is set first. Sorting then runs between BeginInit and EndInit, so the
            // bar manager takes the reordered main menu and submenus as one batch.
            AdjustAppearanceAtStartup();
            ((ISupportInitialize)BarKeeperPart.GlobalBarManager).BeginInit();
            BarKeeperPart.SortMainMenu();
            BarKeeperPart.SortSubMenus();
            ((ISupportInitialize)BarKeeperPart.GlobalBarManager).EndInit();
            // The main menu, control bars menu and statusbar are built from the sorted
            // collections, so these calls must follow the sorting.
            BarKeeperPart.CreateMainMenu();
            BarKeeperPart.CreateControlbarsMenu();
            BarKeeperPart.SortStatusbar();
            BarKeeperPart.CreateStatusbar();
            // Statusbar and workbook mode come from saved settings, and SwitchWorkbookMode also
            // sets the cascade and tile commands to match.
            statusbar.Checked = torneTec.SystemDesk.Components.Properties.Settings.Default.StatusbarMenuItemState;
            this.BarKeeperPart.Statusbar.Visible = torneTec.SystemDesk.Components.Properties.Settings.Default.StatusbarMenuItemState;
            workbookMode.Checked = torneTec.SystemDesk.Components.Properties.Settings.Default.WorkbookModeState;
            SwitchWorkbookMode(torneTec.SystemDesk.Components.Properties.Settings.Default.WorkbookModeState);
            
            // The toolbar is looked up by its fixed key ToolsToolbar.
            IToolbar toolsToolbar = this.BarKeeperPart.Toolbars.GetToolbar("ToolsToolbar");
            //check whether toolsToolbar contains buttons and make it visible and enabled if any.
            if (toolsToolbar.Buttons.Any())
            {
                // The toolbar is shown only when it has buttons, and only buttons whose key starts
                // with Tools_ and ends with _Button get their commands enabled.
                toolsToolbar.Visible = true;
                //Enable UserTools guicommands
                IEnumerable<IButton> collOfUserToolCommands = from b in toolsToolbar.Buttons
                                                              where b.Key.StartsWith("Tools_") && b.Key.EndsWith("_Button")
                                                              select b.Value;
                foreach (var usertoolCmd in collOfUserToolCommands)
                {
                    var uCmd = toolsToolbar.Buttons.GetStandardButton(usertoolCmd.Name);
                    uCmd.GuiCommand.Enabled = true;
                }
            }
            // The customization form handler is attached last, so Customize before startup
            // completes uses the bar manager's default form.
            ProgrammaticallyLayoutSettings();
            BarKeeperPart.GlobalBarManager.CreateCustomizationForm += CreateSDCustomizationForm;

            
        }

        private void CreateSDCustomizationForm(object sender, DevExpress.XtraBars.CreateCustomizationFormEventArgs e)
        {
            // The replacement form gets a copy of the active localized customization strings and
            // the current look and feel of the bar manager's controller.
            e.CustomizationForm = new SDCustomizationForm(DevExpress.XtraBars.Localization.BarLocalizer.Active.Customization.Clone(), 
                BarKeeperPart.GlobalBarManager.GetController().LookAndFeel.ActiveLookAndFeel);
        }

        private void AdjustAppearanceAtStartup()
        {
            // Any value other than the four names, including an empty setting, falls back to the
            // WindowsXP style, the same result as its own case.
            string visualStyle = torneTec.SystemDesk.Components.Properties.Settings.Default.VisualStyle;
            switch (visualStyle)
            {
                case "Office2000":
                    BarKeeperPart.SetAppearanceStyle(AppearanceStyle.Office2000);
                    office2000MenuItem.Checked = true;
                    office2003MenuItem.Checked = false;
                    officeXPMenuItem.Checked = false;
                    windowsXPMenuItem.Checked = false;
                    break;

                case "Office2003":
                    BarKeeperPart.SetAppearanceStyle(AppearanceStyle.Office2003);
                    office2000MenuItem.Checked = false;
                    office2003MenuItem.Checked = true;
                    officeXPMenuItem.Checked = false;
                    windowsXPMenuItem.Checked = false;
                    break;

                case "OfficeXP":
                    BarKeeperPart.SetAppearanceStyle(AppearanceStyle.OfficeXP);
                    office2000MenuItem.Checked = false;
                    office2003MenuItem.Checked = false;
                    officeXPMenuItem.Checked = true;
                    windowsXPMenuItem.Checked = false;
                    break;

                case "WindowsXP":
                    BarKeeperPart.SetAppearanceStyle(AppearanceStyle.WindowsXP);
                    office2000MenuItem.Checked = false;
                    office2003MenuItem.Checked = false;
                    officeXPMenuItem.Checked = false;
                    windowsXPMenuItem.Checked = true;
                    break;

                default:
                    BarKeeperPart.SetAppearanceStyle(AppearanceStyle.WindowsXP);
                    office2000MenuItem.Checked = false;
                    office2003MenuItem.Checked = false;
                    officeXPMenuItem.Checked = false;
                    windowsXPMenuItem.Checked = true;
                    break;
            }
        }

        private void ProgrammaticallyLayoutSettings()
        {
            // Three control bars matched by exact Name are brought to the front, and then the
            // toolbars are arranged in their default layout.
            foreach (Window controlbar in BarKeeperPart.Windows.Values)
            {
                if (controlbar.Name == "Project Explorer" ||
                    controlbar.Name == "PropertyInspectorControlBar" ||
                    controlbar.Name == "MessageBrowserControlBar")
                {
                    controlbar.BringToFront();
                }
            }
            BarKeeperPart.ToolbarsCollection.ArrangeToolbarLayoutDefault();
        }

        #endregion
        #region ProjectOpenCreateClose
        public override void ProjectClosing(string path)
        {
            // All MDI windows are closed before the base class handles closing, opening or
            // creating a project, so no window from the previous project stays open.
            BarKeeperPart.CloseAllWindows();
            base.ProjectClosing(path);
        }

        public override void ProjectOpening(string path)
        {
            BarKeeperPart.CloseAllWindows();
            base.ProjectOpening(path);
        }

        public override void ProjectCreating(string path)
        {
            BarKeeperPart.CloseAllWindows();
            base.ProjectCreating(path);
        }

        public override void ProjectSaving(string path)
        {
            base.ProjectSaving(path);
        }

        public override void ProjectClosed(string path)
        {
            // After a project closes, the main window caption goes back to the bare application
            // name.
            barKeeper.ApplicationWindow.Caption = EnvironmentManager.ApplicationName;
            base.ProjectClosed(path);
        }

        public override void ProjectCreated(string path)
        {
            base.ProjectCreated(path);
        }

        public override void ProjectOpened(string path)
        {
            base.ProjectOpened(path);
        }

        public override void ProjectSaved(string path)
        {
            base.ProjectSaved(path);
        }

        #endregion
        #endregion
    }
}
