using System;
using System.Collections.Generic;
using System.Drawing;
using System.Collections;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
    /// <summary>
    /// This class is used to manage contextmenu creation and coordinate interaction with external components
    /// </summary>
    public class ContextMenuHelper : IContextMenuHelper
    {
        #region -- Members --
        private Dictionary<Type, SupportContextMenu> typeHandlerDictionary;
        private Dictionary<Type, SupportContextMenu> baseTypeHandlerDictionary;
        private Dictionary<Type, SupportContextMenu> typeDefaultGuiCommandHandlerDictionary;
        private Dictionary<Type, SupportContextMenu> baseTypeDefaultGuiCommandHandlerDictionary;
        #endregion

        #region -- Constructor --
        ///<exclude/>
        public ContextMenuHelper()
		{
            typeHandlerDictionary = new Dictionary<Type, SupportContextMenu>();
            baseTypeHandlerDictionary = new Dictionary<Type, SupportContextMenu>();
            typeDefaultGuiCommandHandlerDictionary = new Dictionary<Type, SupportContextMenu>();
            baseTypeDefaultGuiCommandHandlerDictionary = new Dictionary<Type, SupportContextMenu>();
        }
        #endregion

        #region -- Methods - Interface --

        /// <summary>
        /// Adds an event handler for event ModifyContextmenu
        /// </summary>
        /// <param name="objectType">
        /// The type of the object. Only objects with this type will trigger the event.
        /// </param>
        /// <param name="handler">
        /// The event handler
        /// </param>
        public void AddEventHandler(Type objectType, ModifyContextMenuEventHandler handler)
        {
            // Handlers for one type share a single SupportContextMenu, which is created on first
            // registration.
            if (! TypeHandlerDictionary.ContainsKey(objectType))
            {
                TypeHandlerDictionary.Add(objectType, new SupportContextMenu());
            }
            TypeHandlerDictionary[objectType].ModifyContextMenuEvent += handler;
        }

        /// <summary>
        /// Removes an event handler from event ModifyContextMenu
        /// </summary>
        /// <param name="objectType">
        /// The type of the object. Only events of the specified object will be removed
        /// </param>
        /// <param name="handler">
        /// The event handler to remove. 
        /// </param>
        public void RemoveEventHandler(Type objectType, ModifyContextMenuEventHandler handler)
        {
            // Removing a handler for a type that was never registered does nothing; the empty
            // entry for a registered type stays in the dictionary.
            if (TypeHandlerDictionary.ContainsKey(objectType))
            {
                TypeHandlerDictionary[objectType].ModifyContextMenuEvent -= handler;
            }
        }

        /// <summary>
        /// Adds an event handler for event ModifyContextmenu
        /// </summary>
        /// <param name="objectType">
        /// The type of the object. All objects implementing this type (interface, base class) will trigger the event
        /// </param>
        /// <param name="handler">
        /// The event handler
        /// </param>
        public void AddBaseEventHandler(Type objectType, ModifyContextMenuEventHandler handler)
        {
            if (!BaseTypeHandlerDictionary.ContainsKey(objectType))
            {
                BaseTypeHandlerDictionary.Add(objectType, new SupportContextMenu());
            }
            BaseTypeHandlerDictionary[objectType].ModifyContextMenuEvent += handler;
        }

        /// <summary>
        /// Removes an event handler from event ModifyContextMenu
        /// </summary>
        /// <param name="objectType">
        /// The type of the object. Only events of the specified object will be removed
        /// </param>
        /// <param name="handler">
        /// The event handler to remove. 
        /// </param>
        public void RemoveBaseEventHandler(Type objectType, ModifyContextMenuEventHandler handler)
        {
            if (BaseTypeHandlerDictionary.ContainsKey(objectType))
            {
                BaseTypeHandlerDictionary[objectType].ModifyContextMenuEvent -= handler;
            }
        }

        /// <summary>
        /// Adds an event handler for event GetDefaultGuiCommand
        /// </summary>
        /// <param name="objectType">
        /// The type of the object. Only objects with this type will trigger the event.
        /// </param>
        /// <param name="handler">
        /// The event handler
        /// </param>
        public void AddDefaultGuiCommandEventHandler(Type objectType, GetDefaultGuiCommandEventHandler handler)
        {
            if (!TypeDefaultGuiCommandHandlerDictionary.ContainsKey(objectType))
            {
                TypeDefaultGuiCommandHandlerDictionary.Add(objectType, new SupportContextMenu());
            }
            TypeDefaultGuiCommandHandlerDictionary[objectType].GetDefaultGuiCommandEvent += handler;
        }

        /// <summary>
        /// Removes an event handler from event GetDefaultGuiCommand
        /// </summary>
        /// <param name="objectType">
        /// The type of the object. Only events of the specified object will be removed
        /// </param>
        /// <param name="handler">
        /// The event handler to remove. 
        /// </param>
        public void RemoveDefaultGuiCommandEventHandler(Type objectType, GetDefaultGuiCommandEventHandler handler)
        {
            if (TypeDefaultGuiCommandHandlerDictionary.ContainsKey(objectType))
            {
                TypeDefaultGuiCommandHandlerDictionary[objectType].GetDefaultGuiCommandEvent -= handler;
            }
        }

        /// <summary>
        /// Adds an event handler for event GetDefaultGuiCommand
        /// </summary>
        /// <param name="objectType">
        /// The type of the object. All objects implementing this type (interface, base class) will trigger the event
        /// </param>
        /// <param name="handler">
        /// The event handler
        /// </param>
        public void AddBaseDefaultGuiCommandEventHandler(Type objectType, GetDefaultGuiCommandEventHandler handler)
        {
            if (!BaseTypeDefaultGuiCommandHandlerDictionary.ContainsKey(objectType))
            {
                BaseTypeDefaultGuiCommandHandlerDictionary.Add(objectType, new SupportContextMenu());
            }
            BaseTypeDefaultGuiCommandHandlerDictionary[objectType].GetDefaultGuiCommandEvent += handler;
        }

        /// <summary>
        /// Removes an event handler from event GetDefaultGuiCommand
        /// </summary>
        /// <param name="objectType">
        /// The type of the object. Only events of the specified object will be removed
        /// </param>
        /// <param name="handler">
        /// The event handler to remove. 
        /// </param>
        public void RemoveBaseDefaultGuiCommandEventHandler(Type objectType, GetDefaultGuiCommandEventHandler handler)
        {
            if (BaseTypeDefaultGuiCommandHandlerDictionary.ContainsKey(objectType))
            {
                BaseTypeDefaultGuiCommandHandlerDictionary[objectType].GetDefaultGuiCommandEvent -= handler;
            }
        }
        /// <summary>
        /// Creates a context menu
        /// </summary>
        /// <param name="sender">
        /// The sender, an object implementing IContextMenu
        /// </param>
        /// <param name="point">
        /// The location of the control of the mouse cursor.
        /// </param>
        /// <param name="context">
        /// A context object
        /// </param>
        /// <returns>
        /// The context menu
        /// </returns>
        public IContextMenu CreateContextMenu(object sender, Point point, object context)
        {
            ISupportContextMenu supportInterface = null;
            ContextMenu menu;

            menu = new ContextMenu();                            
            menu.Point = point;
            menu.Sender = sender;
            menu.ContextObject = context;
            // The default command is found before modifiers add items, so CreateSubMenu can make
            // the matching entry bold.
            menu.DefaultCommand = GetDefaultGuiCommand(sender, point, context);

            // Handle SupportInterface in sender object
            supportInterface = sender as ISupportContextMenu;
            if (supportInterface != null)
            {
                // Contributors run in a fixed order: sender, context object, exact-type handlers,
                // then base-type handlers. Each one sees the items added before it.
                supportInterface.OnModifyContextMenu(sender, menu.Items , context, point);
            }

            // Handle SupportInterface in context object
            supportInterface = context as ISupportContextMenu;
            if (supportInterface != null)
            {
                supportInterface.OnModifyContextMenu(sender, menu.Items, context, point);
            }

            // handle events registered by name
            if ((context != null) && TypeHandlerDictionary.ContainsKey(context.GetType()))
            {
                TypeHandlerDictionary[context.GetType()].OnModifyContextMenu(sender, menu.Items , context, point);
            }

            // handle events registered by type (all which implement that interface)
            foreach (Type type in BaseTypeHandlerDictionary.Keys)
            {
                // IsInstanceOfType(null) is false, so a null context reaches only the sender's own
                // handlers.
                if (type.IsInstanceOfType(context))
                {
                    BaseTypeHandlerDictionary[type].OnModifyContextMenu(sender, menu.Items, context, point);
                }
            }

            // Returning null for an empty menu lets callers skip showing it, and keeps Show from
            // indexing an empty list.
            if (menu.Items.Count == 0)
            {
                return null;
            }

            return menu;
        }
        #endregion

        #region -- Properties --

        /// <summary>
        /// A dictionary of event handlers, that are called in CreateContextMenu method.
        /// The object provides the ModifyContextMenu event and ensures, that only when a context menu
        /// of an other specific object will be created, that object will be asked who to modify the context menu.<br/><br/>
        /// Meaning: Only the class in SystemDesk, which will implement a <see cref="ModifyContextMenuEventHandler"/> will trigger, on a ModifyContextMenu, the
        /// modifying method in this object.
        /// </summary>
        public Dictionary<Type, SupportContextMenu> TypeHandlerDictionary
        {
            get
            {
                return typeHandlerDictionary;
            }
        }

        /// <summary>
        /// A dictionary of event handlers, that are called in CreateContextMenu method.
        /// The object provides the ModifyContextMenu event and ensures, that when a context menu
        /// of an other object will be created, that object will be asked who to modify the context menu.<br/><br/>
        /// Meaning: Every class in SystemDesk, which will implement a <see cref="ModifyContextMenuEventHandler"/> will trigger, on a ModifyContextMenu, the
        /// modifying method in this object.
        /// </summary>
        public Dictionary<Type, SupportContextMenu> BaseTypeHandlerDictionary
        {
            get
            {
                return baseTypeHandlerDictionary;
            }
        }

        /// <summary>
        /// A dictionary of event handlers, that are called in GetDefaultGuiCommand method.
        /// The object provides the GetDefaultGuiCommand event and ensures, that only when a context menu
        /// of an other specific object will be created, that object will be asked who to get a default gui command.<br/><br/>
        /// Meaning: Only the class in SystemDesk, which will implement a <see cref="GetDefaultGuiCommandEventHandler"/>
        /// will trigger, on GetDefaultGuiCommand, the getting method in this object.
        /// </summary>
        public Dictionary<Type, SupportContextMenu> TypeDefaultGuiCommandHandlerDictionary
        {
            get
            {
                return typeDefaultGuiCommandHandlerDictionary;
            }
        }

        /// <summary>
        /// A dictionary of event handlers, that are called in GetDefaultGuiCommand method.
        /// The object provides the GetDefaultGuiCommand event and ensures, that when a context menu
        /// of an other object will be created, that object will be asked who to get a default gui command.<br/><br/>
        /// Meaning: Every class in SystemDesk, which will implement a <see cref="GetDefaultGuiCommandEventHandler"/> 
        /// will trigger, on GetDefaultGuiCommand, the getting method in this object.
        /// </summary>
        public Dictionary<Type, SupportContextMenu> BaseTypeDefaultGuiCommandHandlerDictionary
        {
            get
            {
                return baseTypeDefaultGuiCommandHandlerDictionary;
            }
        }
        #endregion

        /// <summary>
        /// Gets the default command of the context menu.
        /// </summary>
        /// <param name="sender">The sender of an event.</param>
        /// <param name="point">The point.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        ///<exclude/>
        public IGuiCommand GetDefaultGuiCommand(object sender, Point point, object context)
        {
            // Contributors are asked in the same order as CreateContextMenu; each may add
            // candidates with priorities.
            DefaultGuiCommands defaultCommands = new DefaultGuiCommands();

            ISupportContextMenu supportInterface = null;

            // Handle SupportInterface in sender object
            supportInterface = sender as ISupportContextMenu;
            if (supportInterface != null)
            {
                supportInterface.OnGetDefaultGuiCommand(sender, defaultCommands, context, point);
            }

            // Handle SupportInterface in context object
            supportInterface = context as ISupportContextMenu;
            if (supportInterface != null)
            {
                supportInterface.OnGetDefaultGuiCommand(sender, defaultCommands, context, point);
            }

            // handle events registered by name
            if ((context != null) && TypeDefaultGuiCommandHandlerDictionary.ContainsKey(context.GetType()))
            {
                TypeDefaultGuiCommandHandlerDictionary[context.GetType()].OnGetDefaultGuiCommand(sender, defaultCommands, context, point);
            }

            // handle events registered by type (all which implement that interface)
            foreach (Type type in BaseTypeDefaultGuiCommandHandlerDictionary.Keys)
            {
                if (type.IsInstanceOfType(context))
                {
                    BaseTypeDefaultGuiCommandHandlerDictionary[type].OnGetDefaultGuiCommand(sender, defaultCommands, context, point);
                }
            }

            IGuiCommand retVal = null;

            if (defaultCommands.Count > 0)
            {
                // sort after priority
                ArrayList listForSorting = new ArrayList(defaultCommands);
                // The sort is ascending by priority, so the last entry has the highest priority;
                // ArrayList.Sort is unstable, so with equal priorities any of them may win.
                listForSorting.Sort(new DefaultGuiCommandEntryComparer());

                // get the highest one
                DefaultGuiCommandEntry highestEntry = listForSorting[listForSorting.Count - 1] as DefaultGuiCommandEntry;
                if (highestEntry != null)
                {
                    retVal = highestEntry.GuiCommand;
                }
            }

            return retVal;
        }//end GetDefaultGuiCommand()
    }
}
