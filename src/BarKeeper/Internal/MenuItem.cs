using torneTec.SystemDesk.Components.BarKeeper.Messages;
using torneTec.SystemDesk.Core;
using DevExpress.XtraBars;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
    /// <summary>
    /// Internal implementation of a menu item.
    /// </summary>
    internal class MenuItem : IMenuItem
    {
        /// <summary>
        /// Reference to a main menu item. Only used if menu item
        /// class (this instance) was created via MainMenuItem.
        /// </summary>
        private BarSubItem mainMenuItem;

        /// <summary>
        /// Reference to an item (of a menu) that may have further items inside.
        /// Only used if menu item class (this instance) was created via DropDownMenuItem.
        /// </summary>
        private BarSubItem dropDownMenuItem;

        /// <summary>
        /// Reference to an item (of a menu) that represents a real function (double-click)
        /// or which owns a list/popup of items. Only used if menu item class (this instance)
        /// was created via StandardMenuItem.
        /// </summary>
        private BarButtonItem standardMenuItem;

        /// <summary>
        /// Name of the menu item. Used if standardMenuItem was created via BarKeeper's
        /// API.
        /// </summary>
        private string name;

        /// <summary>
        /// Position the mneu item shall be place at.
        /// </summary>
        private int position;

        /// <summary>
        /// Gets a value indicating whether menu item shall be preceeded
        /// by an vertical separator bar.
        /// </summary>
        private bool beginGroup;

        /// <summary>
        /// Gets a reference to the dxControls's MainMenuItem class.
        /// </summary>
        public BarSubItem MainMenuItem
        {
            get
            {
                return mainMenuItem;
            }
        }

        /// <summary>
        /// Gets a reference to the dxControls's DropDownMenuItem class.
        /// </summary>
        public BarSubItem DropDownMenuItem
        {
            get
            {
                return dropDownMenuItem;
            }
        }

        /// <summary>
        /// Gets a reference to the dxControls's StandardMenuItem class.
        /// </summary>
        public BarButtonItem StandardMenuItem
        {
            get
            {
                return standardMenuItem;
            }
        }

        /// <summary>
        /// The constructor is not used in this implementation. See
        /// MenuItems.AddMenuItem().
        /// </summary>
        /// <param name="name">Name of the menu item.</param>
        /// <param name="position">Relative position in the dropdown menu.</param>
        protected MenuItem(string name, int position)
        {
            // the non-default constructor is normally never used
            // see MenuItems.AddMenuItem()
            //
            // but think about the case, that someone uses the
            // non-default constructor... the following lines of
            // code shall 'fix' this problem -> the new standard
            // menu item is added to the global bar manager
            if (this is StandardMenuItem)
            {
                standardMenuItem = new BarButtonItem();
                // Each new item takes its Id from the shared GlobalBarManager so that Ids stay
                // unique across all menus.
                standardMenuItem.Id = BarKeeperPart.GlobalBarManager.GetNewItemId();
                BarKeeperPart.GlobalBarManager.Items.Add(standardMenuItem);

                // A standard item keeps its name in this class, not on the BarButtonItem, so the
                // bar item's Name stays unset.
                this.name = name;
                this.position = position;
                // object state is valid
            }
            else if (this is DropDownMenuItem)
            {
                dropDownMenuItem = new BarSubItem();
                dropDownMenuItem.Id = BarKeeperPart.GlobalBarManager.GetNewItemId();
                BarKeeperPart.GlobalBarManager.Items.Add(dropDownMenuItem);
                Name = name;
                this.position = position;
                // object state is valid
            }
            else if (this is MainMenuItem)
            {
                mainMenuItem = new BarSubItem();

                // The main menu item is attached to the manager before it receives an Id, unlike
                // the other two branches.
                mainMenuItem.Manager = BarKeeperPart.GlobalBarManager;
                BarKeeperPart.GlobalBarManager.Items.Add(mainMenuItem);
                mainMenuItem.PaintStyle = BarItemPaintStyle.CaptionInMenu;
                mainMenuItem.Id = BarKeeperPart.GlobalBarManager.GetNewItemId();
                Name = name;
                this.position = position;

                // object state is valid
            }
        }

        /// <summary>
        /// Gets or sets the name of the menu item.
        /// </summary>
        public string Name
        {
            get
            {
                // Returns an empty string for a subclass outside the three known kinds.
                string retval = "";

                if (this is StandardMenuItem)
                {
                    retval = name;
                }
                else if (this is DropDownMenuItem)
                {
                    retval = dropDownMenuItem.Name;
                }
                else if (this is MainMenuItem)
                {
                    retval = mainMenuItem.Name;
                }

                return retval;
            }
            set
            {
                // A null value is ignored and leaves the previous name in place.
                if (value != null)
                {
                    if (this is StandardMenuItem)
                    {
                        name = value;
                    }
                    else if (this is DropDownMenuItem)
                    {
                        dropDownMenuItem.Name = value;
                    }
                    else if (this is MainMenuItem)
                    {
                        mainMenuItem.Name = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the text of the menu item. Commonly this is an alias for the Name
        /// </summary>
        public string Caption
        {
            get
            {
                string retVal = "";

                if (this is StandardMenuItem)
                {
                    retVal = standardMenuItem.Caption;
                }
                else if (this is DropDownMenuItem)
                {
                    retVal = dropDownMenuItem.Caption;
                }
                else if (this is MainMenuItem)
                {
                    retVal = mainMenuItem.Caption;
                }

                return retVal;
            }

            set
            {
                // A null caption is ignored; the DevExpress item keeps its current text.
                if (value != null)
                {
                    if (this is StandardMenuItem)
                    {
                        standardMenuItem.Caption = value;
                    }
                    else if (this is DropDownMenuItem)
                    {
                        dropDownMenuItem.Caption = value;
                    }
                    else if (this is MainMenuItem)
                    {
                        mainMenuItem.Caption = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the position of the menu item.
        /// </summary>
        public int Position
        {
            get
            {
                return position;
            }
        }

        /// <summary>
        /// If true, the menu item is preceeded by an vertical separator bar.
        /// </summary>
        public bool BeginGroup
        {
            get
            {
                return beginGroup;
            }
            set
            {
                // Only stored here; this class does not push it to the bar item.
                beginGroup = value;
            }
        }
    }
}
