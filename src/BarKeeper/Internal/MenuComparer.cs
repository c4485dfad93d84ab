using System;
using System.Collections;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
    /// <summary>
    /// Compares the positions of two menu items.
    /// </summary>
    internal class MenuComparer : IComparer
    {
        /// <summary>
        /// Implementation of the <see cref="M:System.Collections.IComparer.Compare(System.Object,System.Object)">IComparer.Compare</see>
        /// </summary>
        /// <param name="x">First object implement the IMenuItem interface.</param>
        /// <param name="y">Second object implement the IMenuItem interface.</param>
        /// <returns>Return value according to the IComparer interface.</returns>
        public int Compare(Object x,Object y)
        {
            // compare the positions
            MenuItem firstMenuItem = x as MenuItem;
            MenuItem secondMenuItem = y as MenuItem;

            // Both arguments must be MenuItem instances; any other type or null makes the cast
            // yield null and the Position access throws.
            if (firstMenuItem.Position > secondMenuItem.Position)
            {
                return 1;
            }
            else if (firstMenuItem.Position < secondMenuItem.Position)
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
