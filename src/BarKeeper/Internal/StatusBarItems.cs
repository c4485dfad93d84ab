using BarKeeper.Interfaces.Statusbar;
using System.Collections.Generic;
using System;
using torneTec.SystemDesk.Components.Properties;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
    /// <summary>
    /// Implements the IStatusBarItems interface
    /// </summary>
    internal class StatusBarItems : Dictionary<string, IStatusBarItem>, IStatusBarItems
    {
        #region istatusbaritems members
        /// <summary>
        /// Create a text strip in the statusbar
        /// </summary>
        /// <param name="Name">single name of statusbar item.</param>
        /// <param name="Position">position of statusbar item in status bar.</param>
        /// <param name="Width">initial width of statusbar item.</param>
        public ITextStrip CreateOrGetTextStrip(string Name, int Position, int Width)
        {
            TextStrip user_textstrip;
            bool alreadyCreated = false;

            // Only a TextStrip with this name is reused; a progress bar of the same name falls
            // through and Add then throws a duplicate key.
            foreach (StatusBarItem item in Values)
            {
                if (item is TextStrip && Name == item.Name)
                {
                    alreadyCreated = true;
                }
            }

            //Item with this name already exists
            if (alreadyCreated)
            {
                user_textstrip = this[Name] as TextStrip;
            }
            else
            {
                // Built before the position check, so its bar item already has an id from the bar
                // manager even if the check below throws.
                user_textstrip = new TextStrip(Name, Position, Width);

                // Positions must be unique across all status bar items; for example, a progress
                // bar at 2 makes a new text strip at 2 throw.
                foreach (StatusBarItem item in Values)
                {
                    if (Position == item.Position)
                    {
                        throw new ArgumentException(Resources.ExceptionITextStripPosition, user_textstrip.Name);
                    }
                }

                // Added to the dictionary before the global list, so a name taken by another item
                // makes Add throw before the global list holds the item.
                Add(user_textstrip.Name, user_textstrip);
                BarKeeperPart.StatusbarItemList.Add(user_textstrip);
            }

            return user_textstrip;
        }

        /// <summary>
        /// Create a progress bar in the statusbar
        /// </summary>
        /// <param name="Name">single name of statusbar item.</param>
        /// <param name="Position">position of statusbar item in status bar.</param>
        /// <param name="Width">initial width of statusbar item.</param>
        /// <param name="TextMode">how the text should be displayed</param>
        public IProgressBar CreateOrGetProgressBar(string Name, int Position, int Width, ProgressBarTextMode TextMode)
        {
            ProgressBar user_progressbar;
            bool alreadyCreated = false;

            foreach (StatusBarItem item in Values)
            {
                if (item is ProgressBar && Name == item.Name)
                {
                    alreadyCreated = true;
                }
            }

            //Item with this name already exists
            if (alreadyCreated)
            {
                // Position, width and text mode passed in are ignored when the bar already exists.
                user_progressbar = this[Name] as ProgressBar;
            }
            else
            {
                // Constructed before the position check, so its editor is already in the bar
                // manager's repository even if the check throws.
                user_progressbar = new ProgressBar(Name, Position, Width, TextMode);

                foreach (StatusBarItem item in Values)
                {
                    if (Position == item.Position)
                    {
                        throw new ArgumentException(Resources.ExceptionIProgressBarPosition, user_progressbar.Name);
                    }
                }

                // Dictionary first, then global list; a duplicate key in Add leaves both without
                // the item.
                Add(user_progressbar.Name, user_progressbar);
                BarKeeperPart.StatusbarItemList.Add(user_progressbar);
            }
            return user_progressbar;
        }
        #endregion
    }
}
