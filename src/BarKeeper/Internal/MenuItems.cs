using System.Collections.Generic;
using BarKeeper.Interfaces;
using BarKeeper.Interfaces.Statusbar;
using System;
using BarKeeper.Interfaces.Exceptions;
using torneTec.SystemDesk.Components.Properties;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{

    /// <summary>
    /// Registry of menu items keyed by name; standard, main and drop-down items share one key space
    /// and one set of positions, so a name or position used by one kind blocks the others.
    /// </summary>
    internal class MenuItems : Dictionary<string, IMenuItem>, IMenuItems
    {
        RecentProjects accessRecentProjects;
        internal RecentProjects AccessRecentProjects 
        {
            get 
            { 
                return accessRecentProjects; 
            }
        }

        /// <summary>
        /// Each registry owns its own RecentProjects instance, exposed both internally and through
        /// RecentProjectsItems.
        /// </summary>
        public MenuItems()
        {
            accessRecentProjects = new RecentProjects();
        }

        #region IMenuItems Members

        /// <summary>
        /// Create a standard menu item
        /// </summary>
        /// <param name="name">Name of the standard menu item (menu commands may only exist once)</param>
        /// <param name="position">Graphical order in the menu</param>
        /// <param name="guiCommand">GUICommand assigned to the menu item</param>
        public IStandardMenuItem CreateOrGetStandardMenuItem(string name, int position, IGuiCommand guiCommand)
        {
            // Checked before anything is built, because the StandardMenuItem constructor reads
            // properties of the command and subscribes to its event.
            if (guiCommand == null)
            {
                throw new ArgumentException(Resources.ExceptionNullGuiCommandStandardMenuItem, name);
            }

            // Nothing is built before the duplicate check, since the constructor subscribes to the
            // command's NotifyEnabledChanged event.
            StandardMenuItem user_standard_menu_item = null;
            bool alreadyCreated = false;

            // Only a StandardMenuItem with the same name counts as existing; the loop does not
            // stop at the first match, so every entry is visited.
            foreach (MenuItem item in Values)
            {
                if (item is StandardMenuItem && name == item.Name)
                {
                    alreadyCreated = true;
                }
            }

            //Item with this name already exists
            if (alreadyCreated)
            {
                // The existing item is returned as it is, and the position and command passed in
                // are ignored.
                user_standard_menu_item = this[name] as StandardMenuItem;
            }
            else
            {
                user_standard_menu_item = new StandardMenuItem(name, position, guiCommand);

                // Positions must be unique across every kind of menu item in this registry, not
                // just standard ones; for example, main item at position 3 makes a new standard
                // item at 3 throw.
                foreach (MenuItem item in Values)
                {
                    if (position == item.Position)
                    {
                        throw new ArgumentException(Resources.ExceptionDoublePositionStandardMenuItem, user_standard_menu_item.Name);
                    }
                }

                // The dictionary is updated before the global list; if Add throws because the name
                // belongs to another kind of item, the global list does not get the new entry.
                Add(user_standard_menu_item.Name, user_standard_menu_item);
                BarKeeperPart.StandardMenuItemList.Add(user_standard_menu_item);
            }

            return user_standard_menu_item;
        }

        /// <summary>
        /// Get a standard menu item
        /// </summary>
        /// <param name="name">name of a menu item</param>
        /// <returns>reference to menu item</returns>
        public IStandardMenuItem GetStandardMenuItem(string name)
        {
            IMenuItem menuItem = null;
            // A key that exists but holds another kind of item is reported the same way as a
            // missing key.
            if (TryGetValue(name, out menuItem)) //The requested String Key was foud
            {
                if (menuItem != null && menuItem is IStandardMenuItem)
                {
                    return menuItem as IStandardMenuItem;
                }
                else
                {
                    throw new MenuItemNotFoundException(name);
                }
            }
            else
            {
                throw new MenuItemNotFoundException(name);
            }
        }

        /// <summary>
        /// Create a main menu item
        /// </summary>
        /// <param name="name">Name of the main menu item (menu commands may only exist once)</param>
        /// <param name="caption">Caption of menu item</param>
        /// <param name="position">Graphical order in the menu</param>
        public IMainMenuItem CreateOrGetMainMenuItem(string name, string caption, int position)
        {
            MainMenuItem user_main_menu_item;
            bool alreadyCreated = false;

            // Only a MainMenuItem with this name is reused; a same-named item of another kind
            // falls through to creation and then fails in Add with a duplicate key.
            foreach (MenuItem item in Values)
            {
                if (item is MainMenuItem && name == item.Name)
                {
                    alreadyCreated = true;
                }
            }

            //Item with this name already exists
            if (alreadyCreated)
            {
                // Caption and position passed in are ignored when the item already exists.
                user_main_menu_item = this[name] as MainMenuItem;
            }
            else
            {
                user_main_menu_item = new MainMenuItem(name, position);
                user_main_menu_item.Caption = caption;

                // Position uniqueness is checked against all menu kinds, so main and other items
                // cannot share a number.
                foreach (MenuItem item in Values)
                {
                    if (position == item.Position)
                    {
                        throw new ArgumentException(Resources.ExceptionDoublePositionMainMenuItem, user_main_menu_item.Name);
                    }
                }

                // Added to the registry first, so a failing Add leaves the global list without an
                // item the registry lacks.
                Add(user_main_menu_item.Name, user_main_menu_item);
                BarKeeperPart.MainMenuItemArrayList.Add(user_main_menu_item);
            }

            return user_main_menu_item;
        }

        /// <summary>
        /// Get a main menu item
        /// </summary>
        /// <param name="name">name of a menu item</param>
        /// <returns>reference to menu item</returns>
        public IMainMenuItem GetMainMenuItem(string name)
        {
            IMenuItem main = null;
            if (TryGetValue(name, out main)) //The requested String Key was foud
            {
                if (main != null && main is IMainMenuItem)
                {
                    return (main as IMainMenuItem);
                }
                else
                {
                    throw new MenuItemNotFoundException(name);
                }
            }
            else
            {
                throw new MenuItemNotFoundException(name);
            }
        }

        /// <summary>
        /// Create a dropdown menu item
        /// </summary>
        /// <param name="name">Name of the main menu item (menu commands may only exist once)</param>
        /// <param name="caption">Caption of menu item</param>
        /// <param name="position">Graphical order in the menu</param>
        public IDropDownMenuItem CreateOrGetDropDownMenuItem(string name, string caption, int position)
        {
            DropDownMenuItem user_dropdown_menu_item;
            bool alreadyCreated = false;

            // Same reuse rule as main items: the name must belong to a DropDownMenuItem, otherwise
            // Add throws for the duplicate key.
            foreach (MenuItem item in Values)
            {
                if (item is DropDownMenuItem && name == item.Name)
                {
                    alreadyCreated = true;
                }
            }

            //Item with this name already exists
            if (alreadyCreated)
            {
                user_dropdown_menu_item = this[name] as DropDownMenuItem;
            }
            else
            {
                user_dropdown_menu_item = new DropDownMenuItem(name, position);
                user_dropdown_menu_item.Caption = caption;

                // The position must not be taken by any menu item, whatever its kind.
                foreach (MenuItem item in Values)
                {
                    if (position == item.Position)
                    {
                        throw new ArgumentException(Resources.ExceptionDoublePositionDropDownMenuItem, user_dropdown_menu_item.Name);
                    }
                }

                // Dictionary first, then global list; a failure in Add leaves the global list in
                // step.
                Add(user_dropdown_menu_item.Name, user_dropdown_menu_item);
                BarKeeperPart.DropDownMenuItemList.Add(user_dropdown_menu_item);
            }

            return user_dropdown_menu_item;
        }

        /// <summary>
        /// Get a dropdown menu item
        /// </summary>
        /// <param name="name">name of a dropdown menu item</param>
        /// <returns>reference to dropdown menu item</returns>
        public IDropDownMenuItem GetDropDownMenuItem(string name)
        {
            IMenuItem main = null;
            if (TryGetValue(name, out main)) //The requested String Key was foud
            {
                // A name held by another kind of item throws MenuItemNotFoundException, not a cast
                // error.
                if (main != null && main is IDropDownMenuItem)
                {
                    return (main as IDropDownMenuItem);
                }
                else
                {
                    throw new MenuItemNotFoundException(name);
                }
            }
            else
            {
                throw new MenuItemNotFoundException(name);
            }
        }

        /// <summary>
        /// Get recent projects
        /// </summary>
        public IRecentProjects RecentProjectsItems
        {
            get
            {
                return AccessRecentProjects;
            }
        }        
        #endregion
    }
}
