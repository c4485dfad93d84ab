/*
 * Provides the base for status-bar entries and chooses its DevExpress controls from its own
 * runtime type. A TextStrip gets a BarStaticItem. Any other subclass gets a
 * RepositoryItemProgressBar registered with the shared bar manager, plus a BarEditItem that edits
 * through it. Name, Width and Visible branch the same way, so for any one instance only one
 * branch's fields are non-null. Position is kept in a plain field and is used for ordering and for
 * the collections' duplicate-position checks. BarKeeperPart.GlobalBarManager must exist before any
 * item is constructed, because it issues the item ids.
 */
using System;
using BarKeeper.Interfaces.Statusbar;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
    /// <summary>
    /// Class that implements IStatusbarItems
    /// </summary>
    internal class StatusBarItem : IStatusBarItem, IComparable<StatusBarItem>
    {
        /// <summary>
        /// Set only when the instance is a TextStrip; otherwise it stays null.
        /// </summary>
        BarStaticItem statusBarTextStrip;
        /// <summary>
        /// The BarItem used to display the textstrip
        /// </summary>
        public BarStaticItem StatusBarTextStrip
        {
            get
            {
                return statusBarTextStrip;
            }
        }

        /// <summary>
        /// Set only when the instance is not a TextStrip. ProgressBar reads its range and step size
        /// from it.
        /// </summary>
        RepositoryItemProgressBar repositoryProgressBar;
        /// <summary>
        /// The item used as progressbar item
        /// </summary>
        public RepositoryItemProgressBar RepositoryProgressBar
        {
            get
            {
                return repositoryProgressBar;
            }
        }

        BarEditItem progressBarItem;
        /// <summary>
        /// The BarItem to display the Progress Bar
        /// </summary>
        public BarEditItem ProgressBarItem
        {
            get
            {
                return progressBarItem;
            }
        }

        /// <summary>
        /// Not bound to any control, so changing it does not by itself move an item that is already
        /// shown.
        /// </summary>
        int position;

        /// <summary>
        /// The type test works inside the base constructor because the runtime type is already the
        /// derived class. The derived constructor body has not run yet at this point.
        /// </summary>
        protected StatusBarItem(string name, int position, int width)
        {
            if (this is TextStrip)
            {
                statusBarTextStrip = new BarStaticItem();
                statusBarTextStrip.Id = BarKeeperPart.GlobalBarManager.GetNewItemId();
                // With AutoSize set to None, the Width assigned below is the width that is kept.
                statusBarTextStrip.AutoSize = BarStaticItemSize.None;

                // Name and Width are assigned only after the control exists, because their setters
                // write into it.
                this.Name = name;
                this.position = position;
                this.Width = width;
            }
            else
            {
                repositoryProgressBar = new RepositoryItemProgressBar();
                // Registers the editor with the shared manager before the bar item is pointed at
                // it.
                BarKeeperPart.GlobalBarManager.RepositoryItems.Add(repositoryProgressBar);

                progressBarItem = new BarEditItem();
                progressBarItem.Edit = this.repositoryProgressBar; //RepositofyItem needs to be set BEFORE the ID (Change in ID changes value of RepositoryItem to null)
                progressBarItem.Id = BarKeeperPart.GlobalBarManager.GetNewItemId();

                this.Name = name;
                this.position = position;
                this.Width = width;
            }
        }
        

        #region IStatusBarItem Members

        /// <summary>
        /// Name of statusbar item
        /// </summary>
        /// <returns>name of statusbar item</returns>
        public string Name
        {
            get
            {
                string s = "";
                if (this is TextStrip)
                {
                    s = statusBarTextStrip.Name;
                }
                else
                {
                    // A progress bar's name is stored on the repository editor, not on the bar
                    // edit item.
                    s = repositoryProgressBar.Name;
                }
                return s;
            }
            set
            {
                // A null name is ignored and the control keeps its current name, including when
                // null is passed to the constructor.
                if (value != null)
                {
                    if (this is TextStrip)
                    {
                        statusBarTextStrip.Name = value;
                    }
                    else
                    {
                        repositoryProgressBar.Name = value;
                    }                
                }
            }
        }

        /// <summary>
        /// Position of statusbar item
        /// </summary>
        public int Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }

        /// <summary>
        /// Width of statusbar item
        /// </summary>
        public int Width
        {
            get
            {
                int i = 0;
                if (this is TextStrip)
                {
                    i = statusBarTextStrip.Width;
                }
                else
                {
                    // A progress bar's width is taken from the bar edit item, not from the editor.
                    i = progressBarItem.Width;
                }
                return i;
            }
            set
            {
                if (this is TextStrip)
                {
                    statusBarTextStrip.Width = value;
                }
                else
                {
                    progressBarItem.Width = value;
                }
            }
        }

        /// <summary>
        /// Visibility of statusbar item
        /// </summary>
        public bool Visible
        {
            get
            {
                bool b = false;
                if (this is TextStrip)
                {
                    // Only Always counts as visible; any other visibility value reads as false.
                    if (statusBarTextStrip.Visibility ==  BarItemVisibility.Always)
                    {
                        b = true;
                    }
                }
                else
                {
                    if (progressBarItem.Visibility == BarItemVisibility.Always)
                    {
                        b = true;
                    }
                }
                return b;
            }
            set
            {
                // The setter only ever writes Always or Never.
                if (this is TextStrip)
                {
                    if (value)
                    {
                        statusBarTextStrip.Visibility = BarItemVisibility.Always;
                    }
                    else
                    {
                        statusBarTextStrip.Visibility = BarItemVisibility.Never;
                    }
                }
                else
                {
                    if (value)
                    {
                        progressBarItem.Visibility = BarItemVisibility.Always;
                    }
                    else
                    {
                        progressBarItem.Visibility = BarItemVisibility.Never;
                    }
                }                
            }
        }
        #endregion

        #region IComparable<StatusBarItem> Members

        /// <summary>
        /// Sorts in ascending order of Position, and ties return 0. A null other throws
        /// NullReferenceException.
        /// </summary>
        public int CompareTo(StatusBarItem other)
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

        #endregion
    }
    #region TextStrip implementation
    /// <summary>
    /// Class that represents a strip for textinformations
    /// </summary>
    internal class TextStrip : StatusBarItem, ITextStrip
    {

        /// <summary>
        /// Because this is a TextStrip, the base constructor builds a BarStaticItem for it and no
        /// progress-bar controls.
        /// </summary>
        public TextStrip(String name, int position, int width)
            : base(name, position, width)
        {
        }

        #region ITextStrip Members

        /// <summary>
        /// Text of text strip
        /// </summary>
        public string Text
        {
            get
            {
                return StatusBarTextStrip.Caption;
            }
            set
            {
                // A null text is ignored and the caption is kept; an empty string does clear it.
                if (value != null)
                {
                    StatusBarTextStrip.Caption = value;
                }
            }
        }

        /// <summary>
        /// Enabled
        /// </summary>
        public bool Enabled
        {
            get
            {
                return StatusBarTextStrip.Enabled;
            }
            set
            {
                StatusBarTextStrip.Enabled = value;
            }
        }

        /// <summary>
        /// The colour is read from and written to the static item's Appearance.
        /// </summary>
        public System.Drawing.Color ForeColor
        {
            get
            {
                return StatusBarTextStrip.Appearance.ForeColor;
            }
            set
            {
                StatusBarTextStrip.Appearance.ForeColor = value;
            }
        }

        /// <summary>
        /// Holds the subscribers of ItemDoubleClick; the add and remove accessors below manage it.
        /// </summary>
        event EventHandler itemDoubleClick;
        public event EventHandler ItemDoubleClick
        {
            // The forwarder is attached to the bar item with the first subscriber and detached
            // with the last, so one double-click raises the event once for each.
            add
            {
                if (itemDoubleClick == null)
                {
                    StatusBarTextStrip.ItemDoubleClick += new DevExpress.XtraBars.ItemClickEventHandler(StatusBarTextStrip_ItemDoubleClick);
                }
                itemDoubleClick += value;
            }
            remove
            {
                itemDoubleClick -= value;
                if (itemDoubleClick == null)
                {
                    StatusBarTextStrip.ItemDoubleClick -= new DevExpress.XtraBars.ItemClickEventHandler(StatusBarTextStrip_ItemDoubleClick);
                }
            }
        }

        void StatusBarTextStrip_ItemDoubleClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Raised without a null check; the forwarder is attached only while there are
            // subscribers.
            itemDoubleClick(this, e);
        }
        
        #endregion
    }
    #endregion
}
