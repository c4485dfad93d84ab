/*
 * Implements a menu entry backed by an IGuiCommand. Assigning the command copies its name,
 * caption, tooltip, description, icon, shortcut and enabled state onto the base's bar button.
 * Clicks are forwarded to the command's primary handler. The constructor also subscribes to
 * NotifyEnabledChanged, so later enable or disable changes on the command reach the button. Icons
 * are appended to the image list shared through BarKeeperPart, and the shared counter supplies
 * each image index.
 */
using BarKeeper.Interfaces;
using DevExpress.XtraBars;
using System;
using System.Drawing;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
    internal class StandardMenuItem : MenuItem, IStandardMenuItem, IComparable<StandardMenuItem>
    {
        IGuiCommand accessGuiCommand;

        public StandardMenuItem(string name, int position, IGuiCommand guiCommand)
            : base(name, position)
        {
            this.GuiCommand = guiCommand;
            // The subscription comes after the setter has filled the button. From then on the
            // command holds a reference to this item for as long as the handler stays attached.
            guiCommand.NotifyEnabledChanged += new EventHandler(guiCommand_NotifyEnabledChanged);
        }

        void guiCommand_NotifyEnabledChanged(object sender, EventArgs e)
        {
            // Reads Enabled back from the command itself rather than from the event arguments.
            this.StandardMenuItem.Enabled = this.GuiCommand.Enabled;
        }

        #region IStandardMenuItem Members

        /// <summary>
        /// Checked state of the menu item
        /// </summary>
        public bool Checked
        {
            get
            {
                return this.StandardMenuItem.Down;
            }
            set
            {
                // Checking switches the button to the Check style so that Down shows as a pressed
                // state. Unchecking restores the Default style.
                if (value)
                {
                    this.StandardMenuItem.ButtonStyle = BarButtonStyle.Check;
                    this.StandardMenuItem.Down = true;
                }
                else
                {
                    this.StandardMenuItem.ButtonStyle = BarButtonStyle.Default;
                    this.StandardMenuItem.Down = false;
                }
            }
        }

        /// <summary>
        /// GUICommand assigned to the menu item
        /// </summary>
        public IGuiCommand GuiCommand
        {
            get
            {
                return accessGuiCommand;
            }
            set
            {
                accessGuiCommand = value;
                this.StandardMenuItem.Name = accessGuiCommand.Name;
                this.StandardMenuItem.Caption = accessGuiCommand.Caption;
                this.StandardMenuItem.Hint = accessGuiCommand.TooltipText;
                this.StandardMenuItem.Description = accessGuiCommand.Description;

                if (accessGuiCommand.Icon != null)
                {
                    AddIconToImageList(accessGuiCommand.Icon);
                    // The counter is incremented before the image is added, and its new value
                    // becomes the index. That index points at the added icon only while the
                    // counter equals the image count minus one.
                    this.StandardMenuItem.ImageIndex = BarKeeperPart.IconImageListCounter;
                }

                // The click is wired only when the command already has a handler; a handler
                // attached later is not reached through this item. The subscription of an earlier
                // assignment is dropped first, so one click calls the command once.
                this.StandardMenuItem.ItemClick -= new ItemClickEventHandler(StandardMenuItem_ItemClick);
                if (accessGuiCommand.EventHasHandler)
                {
                    this.StandardMenuItem.ItemClick += new ItemClickEventHandler(StandardMenuItem_ItemClick);
                }

                this.StandardMenuItem.ItemShortcut = new BarShortcut(accessGuiCommand.Shortcuts);
                this.StandardMenuItem.Enabled = accessGuiCommand.Enabled;
            }
        }

        #endregion

        void StandardMenuItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The DevExpress click arguments are not passed on; the command receives
            // EventArgs.Empty.
            accessGuiCommand.CallPrimaryEventHandler(EventArgs.Empty);
        }

        static void AddIconToImageList(Image guiCommandIcon)
        {
            BarKeeperPart.IconImageListCounter++;
            BarKeeperPart.IconImageList.Images.Add(guiCommandIcon);
        }

        /// <summary>
        /// Sorts in ascending order of Position, and ties return 0. A null other throws
        /// NullReferenceException.
        /// </summary>
        public int CompareTo(StandardMenuItem other)
        {
            if (this.Position > other.Position)
            {
                return 1;
            }
            else if (this.Position < other.Position)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }
}
