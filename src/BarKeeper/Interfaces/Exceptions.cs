/*
 * Exception types for lookups of GUI commands, menu items, toolbars and buttons that find nothing,
 * and for an invalid command structure or a failed custom tool generation. Each single-argument
 * constructor of a not-found type builds its message from a fixed phrase followed by the given
 * name. The two-argument constructors pass the message and the inner exception straight to
 * Exception, so the underlying cause stays reachable through InnerException.
 */
using System;

namespace BarKeeper.Interfaces.Exceptions
{
    public class GuiCommandNotFoundException : Exception
    {
        /// <summary>
        /// A null name gives just the prefix, because string concatenation treats null as empty.
        /// </summary>
        public GuiCommandNotFoundException(string name) : base("GUI command not found: " + name)
        {
        }
    }

    public class MenuItemNotFoundException : Exception
    {
        public MenuItemNotFoundException(string name) : base("Menu item not found: " + name)
        {
        }

        public MenuItemNotFoundException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class ToolbarNotFoundException : Exception
    {
        public ToolbarNotFoundException(string name) : base("Toolbar not found: " + name)
        {
        }

        public ToolbarNotFoundException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class ButtonNotFoundException : Exception
    {
        public ButtonNotFoundException(string name) : base("Button not found: " + name)
        {
        }
    }

    public class CommandStructureInvalidException : Exception
    {
        public CommandStructureInvalidException(string message) : base(message)
        {
        }

        public CommandStructureInvalidException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class CustomToolGenerationException : Exception
    {
        public CustomToolGenerationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
