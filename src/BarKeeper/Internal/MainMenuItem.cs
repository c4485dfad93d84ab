namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
    /// <summary>
    /// Internal implementation of BarKeeper's main menu item.
    /// </summary>
    internal class MainMenuItem : MenuItem, IMainMenuItem
    {
        /// <summary>
        /// Initializes a new instance of the MainMenuItem class with the specified position.
        /// </summary>
        /// <param name="name">Name of the main menu item.</param>
        /// <param name="position">The position of the main menu item in its container.</param>
        public MainMenuItem(string name, int position) : base(name, position)
        {
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the main menu item is enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                // Reads and writes the enabled state of the underlying BarSubItem, so changes show
                // in the menu directly.
                return MainMenuItem.Enabled;
            }
            set
            {
                MainMenuItem.Enabled = value;
            }
        }
    }
}
