/*
 * Wraps one drop-down menu entry. The Enabled flag is passed straight through to the
 * DropDownMenuItem member of the MenuItem base, and items sort among themselves by Position alone.
 */
using BarKeeper.Interfaces;
using DevExpress.XtraBars;
using System;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
    internal class DropDownMenuItem : MenuItem, IDropDownMenuItem, IComparable<DropDownMenuItem>
    {
        public DropDownMenuItem(string name, int position)
            : base(name, position)
        {
        }

        #region IDropDownMenuItem Members

        /// <summary>
        /// Enabled Property
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.DropDownMenuItem.Enabled;
            }
            set
            {
                this.DropDownMenuItem.Enabled = value;
            }
        }

        #endregion
        /// <summary>
        /// Sorts in ascending order of Position, so an item at 2 comes before one at 5. Equal
        /// positions return 0, which leaves their relative order to the sort algorithm. A null
        /// other throws NullReferenceException.
        /// </summary>
        public int CompareTo(DropDownMenuItem other)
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
