namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
    /// <summary>
    /// Internal implementation of BarKeeper's IMenu.
    /// </summary>
    internal class Menu : IMenu
    {
        /// <summary>
        /// Accession to menu items as internal representation.
        /// </summary>
        private MenuItems accessMenuItems;

        /// <summary>
        /// Gets the internal representation of the list with the menu items.
        /// </summary>
        internal MenuItems AccessMenuItems
        {
            get
            {
                return accessMenuItems;
            }
        }
        
        /// <summary>
        /// Initializes a new instance of the internal menu implementation.
        /// </summary>
        public Menu()
        {
            // Every Menu owns its own MenuItems list from construction on, so MenuItems is never
            // null.
            accessMenuItems = new MenuItems();
        }

        #region IMenu Members

        /// <summary>
        /// Gets MenuItems of a menu.
        /// </summary>
        public IMenuItems MenuItems
        {
            get
            {
                // Exposes the same internal list as AccessMenuItems under the public interface
                // type.
                return AccessMenuItems;
            }
        }

        #endregion
    }
}
