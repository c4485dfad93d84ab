using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
    /// <summary>
    /// Describes a context menu
    /// </summary>
    public class ContextMenu : IContextMenu
    {
        #region -- Members --
        private ContextMenuItems menuItems;
        private object sender;
        private Point point;
        private object contextObject;
        private IGuiCommand defaultCommand;
        #endregion

        #region -- Properties --

        ///<exclude/>
        public object Sender
        {
            get
            {
                return sender;
            }
            set
            {
                sender = value;
            }
        }
        ///<exclude/>
        public Point Point
        {
            get
            {
                return point;
            }
            set
            {
                point = value;
            }
        }
        ///<exclude/>
        public object ContextObject
        {
            get
            {
                return contextObject;
            }
            set
            {
                contextObject = value;
            }
        }
        /// <summary>
        /// This property gets or sets the default gui command.
        /// </summary>
        /// <remarks>
        /// The menu item for the default gui command is shown in bold.
        /// </remarks>
        public IGuiCommand DefaultCommand
        {
            get
            {
                return defaultCommand;
            }
            set
            {
                defaultCommand = value;
            }
        }
        #endregion

        #region -- Constructor --

        /// <summary>
        /// Constructor of class ContextMenu
        /// </summary>
        public ContextMenu()
        {
            menuItems = new ContextMenuItems();
        }
        #endregion

        #region -- Methods --

        /// <summary>
        /// Creates the submenu of the context menu.
        /// </summary>
        /// <param name="contextMenuItemCollection">The menu item collection.</param>
        /// <param name="level">The next level the submenu should be created.</param>
        /// <param name="startPosition">The start position of the menu item.</param>
        /// <param name="menuItemList">The menu item list.</param>
        internal void CreateSubMenu(ToolStripItemCollection contextMenuItemCollection, int level, int startPosition, ArrayList menuItemList)
        {
            // Positions encode up to three nesting levels as two decimal digits each, for example
            // 010203.
            int maxLevel = 3;
            // Size of one step at this level: level 1 gives 10^4 = 10000, level 2 gives 100, level
            // 3 gives 1.
            int maxDepth = (int)Math.Floor(Math.Pow(10, (maxLevel - level) * 2));
            int thisLevelMin = startPosition;
            // Inclusive upper bound of the children of startPosition; at level 1 from 0 this is
            // 990000, at level 2 from 20000 it is 29900.
            int thisLevelMax = startPosition + (99 * maxDepth);
            IMenuItem menuItem = null;

            if (menuItemList.Count > 0)
            {
                menuItem = menuItemList[0] as IMenuItem;
            }

            // The list is sorted by position, so the first item outside (min, max] ends this level
            // and is left for the caller.
            while (menuItem != null && (menuItem.Position > thisLevelMin && menuItem.Position <= thisLevelMax)) // To stay on the current level.
            {
                // Every item handled here, or in a deeper call, leaves the shared list, so no item
                // is built twice.
                menuItemList.RemoveAt(0); // Required so that its not added later/deeper in the menu with groups/drop downs

                // Items whose lower digits are zero belong to this level; others such as 10203 at
                // level 1 belong deeper.
                if (menuItem.Position % maxDepth == 0)  // Is the current menu item on the current level?
                {
                    DropDownMenuItem dropDownMenuItem = menuItem as DropDownMenuItem;
                    StandardMenuItem standardMenuItem = menuItem as StandardMenuItem;
                    
                    System.Windows.Forms.ToolStripMenuItem newMenu = new System.Windows.Forms.ToolStripMenuItem();
                    newMenu.Text = menuItem.Caption;
                    newMenu.Name = menuItem.Name;
                    newMenu.Tag = menuItem;

                    System.Windows.Forms.ToolStripSeparator separator = null;
                    if (menuItem.BeginGroup)
                    {
                        separator = new System.Windows.Forms.ToolStripSeparator();
                        contextMenuItemCollection.Add(separator);
                    }
                    contextMenuItemCollection.Add(newMenu);

                    if (dropDownMenuItem != null)
                    {
                        ContextMenuStrip dropDown = new ContextMenuStrip();
                        dropDown.RenderMode = ToolStripRenderMode.System;
                        newMenu.DropDown = dropDown;

                        // Children are consumed from the same list; they must lie after this
                        // item's position and at most 99 steps of the next level beyond it.
                        CreateSubMenu(dropDown.Items, level + 1, menuItem.Position, menuItemList);
                    }
                    else
                    {
                        if (standardMenuItem != null)
                        {
                            newMenu.Checked = standardMenuItem.Checked;

                            if (standardMenuItem.GuiCommand != null)
                            {
                                if (standardMenuItem.GuiCommand.Shortcuts != Keys.None)
                                {
                                    newMenu.ShortcutKeys = standardMenuItem.GuiCommand.Shortcuts;
                                }
                                newMenu.Image = standardMenuItem.GuiCommand.Icon;
                                newMenu.Enabled = standardMenuItem.GuiCommand.Enabled;
                                
                                // Equals must accept a null DefaultCommand, because no handler may
                                // have supplied one.
                                if (standardMenuItem.GuiCommand.Equals(DefaultCommand))
                                {
                                    // A new Font is built from the inherited one so that only the
                                    // weight changes.
                                    newMenu.Font = new Font(newMenu.Font, newMenu.Font.Style | FontStyle.Bold);
                                }
                            }
                            // Drop-down entries get no click handler; only standard items run a
                            // command.
                            newMenu.Click += MenuItem_Click;
                        }
                    }
                }
                else  // Dig another level deeper. ItemOnMenu -> NextLevel
                {
                    // No parent item exists at this level, so the deeper item is put back and
                    // attached to the current collection instead of a submenu, from the start of
                    // its step at this level.
                    menuItemList.Insert(0, menuItem);
                    CreateSubMenu(contextMenuItemCollection, level + 1, menuItem.Position - (menuItem.Position % maxDepth), menuItemList);
                }

                // Set the next menu item...
                if (menuItemList.Count > 0)
                {
                    menuItem = menuItemList[0] as IMenuItem;
                }
                else
                {
                    menuItem = null;
                }
            }
        }


        /// <summary>
        /// Static because all state comes from the clicked item's Tag, which holds the registered
        /// IMenuItem.
        /// </summary>
        private static void MenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem toolStripMenuItem = sender as ToolStripMenuItem;
            if (toolStripMenuItem != null)
            {
                IMenuItem menuItem = toolStripMenuItem.Tag as IMenuItem;
                if (menuItem != null)
                {
                    StandardMenuItem smi = menuItem as StandardMenuItem;
                    if (smi != null && smi.GuiCommand != null)
                        smi.GuiCommand.CallPrimaryEventHandler(e); // call the GuiCommand with the event args from the Button Click event.
                }
            }
        }

        /// <summary>
        /// Creates and shows the <see cref="ContextMenu"/>
        /// </summary>
        /// <param name="parentControl">
        /// The control on which the menu will open. This control receives all LPARAM and WPARAM messages
        /// which are sent to the context menu.
        /// </param>
        /// <param name="origin">
        /// The left or right upper corner where the context menu will be shown.
        /// </param>
        /// <param name="direction">
        /// The direction in which the context menu will be shown.
        /// </param>
        ///<exclude/>
        public void Show(Control parentControl, Point origin, ToolStripDropDownDirection direction)
        {
            this.Show(parentControl, origin, direction, null, null);
        }

        /// <summary>
        /// Creates and shows a specific context menu
        /// </summary>
        /// <param name="parentControl">
        /// The control on which the menu will open. This control receives all LPARAM and WPARAM messages
        /// which are sent to the context menu.
        /// </param>
        /// <param name="origin">
        /// The left or right upper corner where the context menu will be shown.
        /// </param>
        /// <param name="direction">
        /// The direction in which the context menu will be shown.
        /// </param>
        /// <param name="contextMenuOpeningEventHandler">
        /// The event handler method which is called if the context menu is opened.
        /// Specify null (nothing in Visual Basic) if there is no such event handler method.
        /// </param>
        /// <param name="contextMenuClosingEventHandler">
        /// The event handler method which is called if the context menu is closed.
        /// Specify null (nothing in Visual Basic) if there is no such event handler method.
        /// </param>
        ///<exclude/>
        public void Show(Control parentControl, Point origin, ToolStripDropDownDirection direction,
              CancelEventHandler contextMenuOpeningEventHandler, ToolStripDropDownClosingEventHandler contextMenuClosingEventHandler)
        {
            this.Show(parentControl, origin, direction, contextMenuOpeningEventHandler, contextMenuClosingEventHandler, null);
        }

        /// <summary>
        /// Creates and shows a specific context menu
        /// </summary>
        /// <param name="parentControl">
        /// The control on which the menu will open. This control receives all LPARAM and WPARAM messages
        /// which are sent to the context menu.
        /// </param>
        /// <param name="origin">
        /// The left or right upper corner where the context menu will be shown.
        /// </param>
        /// <param name="direction">
        /// The direction in which the context menu will be shown.
        /// </param>
        /// <param name="contextMenuOpeningEventHandler">
        /// The event handler method which is called if the context menu is opened.
        /// Specify null (nothing in Visual Basic) if there is no such event handler method.
        /// </param>
        /// <param name="contextMenuClosingEventHandler">
        /// The event handler method which is called if the context menu is closed.
        /// Specify null (nothing in Visual Basic) if there is no such event handler method.
        /// </param>
        /// <param name="contextMenuClosedEventHandler">
        /// The event handler method which is called after the context menu is closed.
        /// Specify null (nothing in Visual Basic) if there is no such event handler method.
        /// </param>
        ///<exclude/>
        public void Show(Control parentControl, Point origin, ToolStripDropDownDirection direction, 
             CancelEventHandler contextMenuOpeningEventHandler, ToolStripDropDownClosingEventHandler contextMenuClosingEventHandler, ToolStripDropDownClosedEventHandler contextMenuClosedEventHandler)
        {
            // Positions drive both ordering and nesting, so items must be sorted before
            // CreateSubMenu reads them from the front.
            ArrayList orderedMenuItemList = new ArrayList(menuItems.Values);
            IComparer menuItemsComparer = new MenuComparer();
            orderedMenuItemList.Sort(menuItemsComparer);

            // Indexing element 0 throws on an empty menu; ContextMenuHelper returns null instead
            // of an empty menu, so callers normally never reach this with no items.
            IMenuItem firstMenuItem = orderedMenuItemList[0] as IMenuItem;
            if (firstMenuItem != null)
            {
                // A separator before the very first entry would only show as a leading line.
                firstMenuItem.BeginGroup = false;
            }

            ContextMenuStrip contextMenu = null;
            contextMenu = new ContextMenuStrip();
            contextMenu.RenderMode = ToolStripRenderMode.System;
            // Layout is suspended while many items and separators are added, to avoid relayout
            // after each insert.
            contextMenu.SuspendLayout();
            CreateSubMenu(contextMenu.Items, 1 /*level*/, 0 /*startPosition*/, orderedMenuItemList);
            // The separators inserted below are only possible after the whole tree is built,
            // because their indices come from the finished top-level items.
            LogicForEditRangeSeparator(contextMenu);
            LogicForBasicFunctionsRangeSeparator(contextMenu);
            // This must run last, since the two range steps can put a separator right next to one
            // created by BeginGroup.
            FilterDoubleSeparators(contextMenu);

            if (contextMenuOpeningEventHandler != null)
            {
                contextMenu.Opening += contextMenuOpeningEventHandler;
            }
            if (contextMenuClosingEventHandler != null)
            {
                contextMenu.Closing += contextMenuClosingEventHandler;
            }
            if (contextMenuClosedEventHandler != null)
            {
                contextMenu.Closed += contextMenuClosedEventHandler;
            }

            contextMenu.ResumeLayout(false);
            contextMenu.Show(parentControl, origin, direction);
        }

        /// <summary>
        /// Inserts a separator at the end of the edit functions
        /// </summary>
        /// <param name="contextMenu">
        /// The context menu
        /// </param>
        private static void LogicForEditRangeSeparator(System.Windows.Forms.ContextMenuStrip contextMenu)
        {
            // the first item of the next group needs to be selected and search for a seperator before the first item.
            Boolean addBeforeThis = false;
            // Only top-level items are checked; the range bounds 800000 and 900000 are inclusive.
            int indexBeforeThis = 0;
            bool searchFirstItemOnNextGroup = false;

            // search for the first item of the next group and set the index afterwards
            foreach (System.Windows.Forms.ToolStripItem contextMenuItem in contextMenu.Items)
            {
                IMenuItem menuItem = contextMenuItem.Tag as IMenuItem;
                if (menuItem != null)
                {
                    if (!searchFirstItemOnNextGroup && ((menuItem.Position >= 800000) && (menuItem.Position <= 900000)))
                    {
                        searchFirstItemOnNextGroup = true;
                        addBeforeThis = true;
                        indexBeforeThis = contextMenu.Items.IndexOf(contextMenuItem);
                    }
                }
            }

            // Index 0 is skipped because a separator at the top of the menu is not wanted.
            if (addBeforeThis && indexBeforeThis != 0)   // add at begin of the contextmenu is not wanted
            {
                System.Windows.Forms.ToolStripSeparator separator = new System.Windows.Forms.ToolStripSeparator();
                contextMenu.Items.Insert(indexBeforeThis, separator);
            }
        }


        /// <summary>
        /// Inserts a separator before the basic functions
        /// </summary>
        /// <param name="contextMenu">
        /// The context menu
        /// </param>
        private static void LogicForBasicFunctionsRangeSeparator(System.Windows.Forms.ContextMenuStrip contextMenu)
        {
            // the first item of the next group needs to be selected and search for a seperator before the first item.
            bool addBeforeThis = false;
            int indexBeforeThis = 0;
            bool searchFirstItemOnNextGroup = false; 
            
            // search for the first item of the next group and set the index afterwards
            foreach (System.Windows.Forms.ToolStripItem contextMenuItem in contextMenu.Items)
            {
                IMenuItem menuItem = contextMenuItem.Tag as IMenuItem;
                if (menuItem != null)
                {
                    // The range 910000 to 990000 is inclusive; the first match gets the separator,
                    // and later matches are ignored through the flag.
                    if (!searchFirstItemOnNextGroup && ((menuItem.Position >= 910000) && (menuItem.Position <= 990000)))
                    {
                        searchFirstItemOnNextGroup = true;
                        addBeforeThis = true;
                        indexBeforeThis = contextMenu.Items.IndexOf(contextMenuItem);
                    }
                }
            }

            if (addBeforeThis && indexBeforeThis != 0)   // add at begin of the contextmenu is not wanted
            {
                System.Windows.Forms.ToolStripSeparator separator = new System.Windows.Forms.ToolStripSeparator();
                contextMenu.Items.Insert(indexBeforeThis, separator);
            }
        }

        /// <summary>
        /// Filters context menu seperators that may be provided several times
        /// </summary>
        /// <param name="contextMenu"></param>
        private void FilterDoubleSeparators(System.Windows.Forms.ContextMenuStrip contextMenu)
        {
            // Each removal shifts later items down by one, so the stored indices are corrected by
            // the number already removed.
            int seperatorDeletionCounter = 0;
            int index = 0;
            System.Collections.Generic.List<int> indexOfDoubleSeperatorInstances = new System.Collections.Generic.List<int>();

            for(int i = 0; i<contextMenu.Items.Count; i++)
            {
                if (contextMenu.Items[i] is System.Windows.Forms.ToolStripSeparator)
                {
                    indexOfDoubleSeperatorInstances.Add(i);
                }
            }

            for (int i = 0; i < indexOfDoubleSeperatorInstances.Count -1; i++)
            {
                // A gap of 1 means two separators are adjacent; the first one is removed, so a run
                // of three becomes one.
                index = (indexOfDoubleSeperatorInstances[i + 1] - indexOfDoubleSeperatorInstances[i]);
                if (index == 1)
                {
                    // Leading or trailing single separators are left in place; only adjacent pairs
                    // are collapsed.
                    contextMenu.Items.RemoveAt((indexOfDoubleSeperatorInstances[i] - seperatorDeletionCounter));
                    seperatorDeletionCounter++;
                }
            }
        }
        #endregion

        /// <summary>
        /// Gets the context menu items of this context menu instance.
        /// </summary>
        ///<exclude/>
        public IContextMenuItems Items
        {
            get
            {
                return menuItems;
            }
        }
    }

}
