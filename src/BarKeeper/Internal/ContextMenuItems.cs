using System;
using System.Collections.Generic;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
    /// <summary>
    /// This is a concrete implementation of IContextMenuItems interface
    /// </summary>
    public class ContextMenuItems : SortedDictionary<string, IMenuItem>, IContextMenuItems
    {
        #region -- Constructor --
        ///<exclude/>
        public ContextMenuItems()
        {
        }
        #endregion

        #region -- Methods - Interface --

        /// <summary>
        /// Creates or hooks up with already existing menu items.
        /// The name could be passed as a path of context menu item names.
        /// </summary>
        /// <param name="name">
        /// Name of menu item like: File.Save or File.Open.
        /// If no point structure is used then the item is added to the top menu.
        /// </param>
        /// <param name="position">
        /// Position of menu item in context menu. This value is taken to sort the items 
        /// </param>
        /// <returns>
        /// The menu item
        /// </returns>
        /// <exception cref="">Throws an ArgumentException if the specified position has already been used by one of the items.</exception>
        /// <remarks>The important part of this reference is the string "position". Position could be understood as if you want to see the item on top of the context menu.</remarks>
        public IStandardMenuItem CreateOrGetStandardMenuItem(string name, int position, IGuiCommand guiCommand)
        {
            if (guiCommand != null)
            {
                StandardMenuItem newItem = new StandardMenuItem(name, position, guiCommand);

                // if this item is already known -> return this one
                bool alreadyMember = false;
                // The search goes by name among standard items only; a drop-down with the same
                // name does not count as a match.
                foreach (MenuItem item in this.Values)
                {
                    if ((item as StandardMenuItem != null) && (newItem.Name == item.Name))
                    {
                        alreadyMember = true;
                    }
                }

                if (alreadyMember)
                {
                    // An existing item is returned unchanged, so the position and command passed
                    // in this call are ignored.
                    newItem = this[newItem.Name] as StandardMenuItem;
                }
                else
                {
                    // if not and the position differs there is another item with the same name 
                    // so determine if position can be assigend correctly i.e. is not double

                    newItem = new StandardMenuItem(name, position, guiCommand);

                    // Positions must be unique across all items, standard and drop-down alike,
                    // because the nesting depends on them.
                    foreach (MenuItem item in this.Values)
                    {
                        if (position == item.Position)
                            // there als already an item with the specified position
                            throw new ArgumentException(Properties.Resources.ExceptionDoublePositionStandardMenuItem + " Occupied by: " + item.Name, newItem.Name);
                    }

                    Add(newItem.Name, newItem);
                }

                return newItem;
            }
            {
                // Callers get a placeholder item that is not added to this collection, so no null
                // command reaches the rest of the code.
                GuiCommand errorGuiCommand = new GuiCommand("ErrorCommand", "ErrorCommand", "ErrorCommand", "ErrorCommand", 0, null, System.Windows.Forms.Keys.None);

                var retItem = new StandardMenuItem(name, position, errorGuiCommand);

                // gui command must never be null since it's accessed in many places in the code
                var errorMessage = new ErrorMessage(torneTec.SystemDesk.Core.DialogFormat.OK, "The GUI command of the required standard menu item \'" + name + "\' is null.");
                errorMessage.ModuleName = torneTec.SystemDesk.Core.EnvironmentManager.ApplicationName;
                // A dialog is shown on every such call, and the method then returns normally.
                errorMessage.Submit().Display();

                return retItem;
            }
        }

        /// <summary>
        /// Creates or hooks up with already existing dropdown menu items.
        /// The name could be passed as a path of context menu item names.
        /// </summary>
        /// <param name="name">
        /// Name of menu item like: File.Save or File.Open.
        /// If no point structure is used then the item is added to the top menu.
        /// </param>
        /// <param name="caption">The caption of the dropdown menu item.</param>
        /// <param name="position">
        /// Position of menu item in context menu. This value is taken to sort the items 
        /// </param>
        /// <returns>
        /// Returns a dropdown menu item.
        /// </returns>
        /// <exception cref="">Throws an ArgumentException if the specified position has already been used by one of the items.</exception>
        /// <remarks>The important part of this reference is the string "position". Position could be understood as if you want to see the item on top of the context menu.</remarks>
        public IDropDownMenuItem CreateOrGetContextDropDownMenuItem(string name, string caption, int position)
        {
            DropDownMenuItem newDropDownItem;

            // if this item is already known -> return this one
            bool alreadyMember = false;
            foreach (MenuItem item in this.Values)
            {
                if ((item as DropDownMenuItem != null) && (name == item.Name))
                {
                    alreadyMember = true;
                }
            }

            if (alreadyMember)
            {
                newDropDownItem = this[name] as DropDownMenuItem;
            }
            else
            {
                newDropDownItem = new DropDownMenuItem(name, position);
                newDropDownItem.Caption = caption;
                foreach (MenuItem item in this.Values)
                {
                    if (position == item.Position)
                        // there als already an item with the specified position
                        throw new ArgumentException(Properties.Resources.ExceptionDoublePositionDropDownMenuItem + " Occupied by: " + item.Name, newDropDownItem.Name);
                }

                // The new drop-down is also recorded in the shared BarKeeperPart list, but only
                // when it is first created.
                Add(newDropDownItem.Name, newDropDownItem);
                BarKeeperPart.DropDownMenuItemList.Add(newDropDownItem);
            }

            return newDropDownItem;
        }
        #endregion

    }
}
