using System.Collections.Generic;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
    /// <summary>
    /// This is a comparer to compare <see cref="DefaultGuiCommandEntry"/> objects
    /// </summary>
    internal class DefaultGuiCommandEntryComparer : System.Collections.IComparer
    {
        #region -- Methods - Interface --

        /// <summary>
        /// Compares two <see cref="DefaultGuiCommandEntry"/> objects
        /// </summary>
        /// <param name="x">
        /// First <see cref="DefaultGuiCommandEntry"/> object
        /// </param>
        /// <param name="y">
        /// Second <see cref="DefaultGuiCommandEntry"/> object
        /// </param>
        /// <returns>
        /// -1 if the first object is less then the second, 0 if both are equal, 1 if seconduent is less 
        /// </returns>
        public int Compare(object x, object y)
        {
            // Both arguments are assumed to be DefaultGuiCommandEntry objects; any other type or a
            // null gives a NullReferenceException.
            DefaultGuiCommandEntry xEntry = x as DefaultGuiCommandEntry;
            DefaultGuiCommandEntry yEntry = y as DefaultGuiCommandEntry;

            // Sorting is ascending, so callers take the last element as the highest priority.
            if (xEntry.Priority > yEntry.Priority)
            {
                return 1;
            }
            if (xEntry.Priority < yEntry.Priority)
            {
                return -1;
            }

            return 0;
        }
        #endregion
    }
}
