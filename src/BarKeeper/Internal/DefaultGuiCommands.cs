using System;
using System.Collections.Generic;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
    /// <summary>
    /// Holds the candidate default commands for one menu request; each command can appear at most
    /// once.
    /// </summary>
    internal class DefaultGuiCommands : List<DefaultGuiCommandEntry>, IDefaultGuiCommands
    {
        #region -- Methods - Private --

        private DefaultGuiCommandEntry RetrieveDefaultGuiCommand(IGuiCommand guiCommand)
        {
            DefaultGuiCommandEntry retVal = null;

            foreach (DefaultGuiCommandEntry entry in this)
            {
                // This relies on the stored command never being null, which AddDefaultGuiCommand
                // enforces.
                if (entry.GuiCommand.Equals(guiCommand))
                {
                    retVal = entry;
                }
            }

            return retVal;
        }
        #endregion

        #region -- Methods - Interface --

        /// <summary>
        /// Adds a new IGuiCommand to the list of default command
        /// </summary>
        /// <param name="priority">
        /// The priority of the IGuiCommand
        /// </param>
        /// <param name="guiCommand">
        /// The IGuiCommand to add
        /// </param>
        public void AddDefaultGuiCommand(int priority, IGuiCommand guiCommand)
        {
            // The duplicate check runs before the null check; for a null argument, Contains
            // compares the stored commands with null, so the null check still decides.
            if (Contains(guiCommand))
            {
                throw new ArgumentException(Properties.Resources.ExceptionDefaultCommandAlreadyInList, "guiCommand");
            }

            if (guiCommand == null)
            {
                throw new ArgumentNullException("GuiCommand", "ArgumentNullException in method \'AddDefaultGuiCommand\'! Someone\'s GuiCommand is null (priority: " + priority.ToString() + ").");
            }

            Add(new DefaultGuiCommandEntry(priority, guiCommand));
        }

        /// <summary>
        /// Removes a IGuiCommand from the list of default commands. 
        /// </summary>
        /// <param name="guiCommand">
        /// The IGuiCommand to remove
        /// </param>
        public void RemoveDefaultGuiCommand(IGuiCommand guiCommand)
        {
            // A command that is not in the list throws instead of being ignored, so callers must
            // only remove commands they added.
            if (!Contains(guiCommand))
            {
                throw new ArgumentException(Properties.Resources.ExceptionDefaultCommandNotInList, "guiCommand");
            }

            if (guiCommand == null)
            {
                throw new ArgumentNullException("GuiCommand", "ArgumentNullException in method \'RemoveDefaultGuiCommand\'! Someone's GuiCommand is null.");
            }

            DefaultGuiCommandEntry entry = RetrieveDefaultGuiCommand(guiCommand);

            if (entry != null)
            {
                Remove(entry);
            }
        }

        /// <summary>
        /// Returns true if the specified GuiCommand is present in the list of default gui commands.
        /// </summary>
        /// <param name="guiCommand">The GuiCommand to search for.</param>
        /// <returns>Returns true if the specified GuiCommand is present in the list. Otherwise false.</returns>
        public bool Contains(IGuiCommand guiCommand)
        {
            bool retVal = false;

            foreach (DefaultGuiCommandEntry entry in this)
            {
                if (entry.GuiCommand.Equals(guiCommand))
                {
                    retVal = true;
                }
            }

            return retVal;
        }
        #endregion
    }


    /// <summary>
    /// Pairs a command with its priority; both values are fixed once constructed.
    /// </summary>
    internal class DefaultGuiCommandEntry
    {
        #region -- Members --
        private IGuiCommand guiCommand;
        private int priority;
        #endregion

        #region - Properties -
        /// <summary>
        /// The IGuiCommand which should be allocated to this priority
        /// </summary>
        public IGuiCommand GuiCommand
        {
            get
            {
                return guiCommand;
            }
        }

        /// <summary>
        /// The priority value, this value determines which default command to take,
        /// if there is more then one priority is set.
        /// The one with the highest value is chosen.
        /// </summary>
        public int Priority
        {
            get
            {
                return priority;
            }
        }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="priority">
        /// The priority value, this value determines which default command to take,
        /// if there is more then one priority is set.
        /// The one with the highest value is chosen.
        /// </param>
        /// <param name="guiCommand">
        /// The IGuiCommand which should be allocated to this priority
        /// </param>
        public DefaultGuiCommandEntry(int priority, IGuiCommand guiCommand)
        {
            this.priority = priority;
            this.guiCommand = guiCommand;
        }
    }
}
