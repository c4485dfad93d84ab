using System;
using System.Collections.Generic;

using BarKeeper.Interfaces;
using BarKeeper.Interfaces.Exceptions;

using torneTec.SystemDesk.Components.BarKeeper.Messages;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;

using System.Windows.Forms;
using System.Drawing;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
    /// <summary>
    /// Internal implementation of IGuiCommands.
    /// </summary>
    internal class GuiCommands : System.Collections.Generic.Dictionary<string, IGuiCommand>, IGuiCommands
    {
        private IWindows windows;

        /// <summary>
        /// Gets or sets a reference to the windows the GuiCommands are enabled/disable for.
        /// </summary>
        public IWindows Windows
        {
            get
            {
                return windows;
            }
            set
            {
                // Init previously selected type to NULL
                previouslySelectedType = null;

                // Handlers are detached from the previous windows object before they are
                // attached to the new one, so reassigning the same object subscribes once.
                if (windows != null)
                {
                    windows.ActiveSelectedObjectChanged -= new EventHandler(OnWindowsActiveSelectedObjectChanged);
                    windows.ActiveSelectedObjectsChanged -= new EventHandler(OnWindowsActiveSelectedObjectsChanged);
                }
                windows = value;
                if (windows != null)
                {
                    windows.ActiveSelectedObjectChanged += new EventHandler(OnWindowsActiveSelectedObjectChanged);
                    windows.ActiveSelectedObjectsChanged += new EventHandler(OnWindowsActiveSelectedObjectsChanged);
                }
            }
        }

        #region Helper functions
        /// <summary>
        /// Creates a new GUI command or returns an existing one
        /// </summary>
        /// <param name="name">The name of the command.</param>
        /// <param name="caption">The caption of the command.</param>
        /// <param name="tooltipText">The tooltip of the command.</param>
        /// <param name="description">The description of the command.</param>
        /// <param name="category">The category of the command.</param>
        /// <param name="icon">the Icon of the command.</param>
        /// <param name="shortcut">the shortcut of the command.</param>
        /// <returns>An IGuiCommand interface</returns>
        private GuiCommand CreateOrGetCommand(string name, string caption, string tooltipText,
            string description, int category, Image icon,
            Keys shortcut)
        {
            GuiCommand obj;

            bool contains = false;

            // Checks the stored Name values rather than the keys; the two match because entries
            // are only added here with name as their key.
            foreach (GuiCommand item in this.Values)
            {
                if (name == item.Name)
                {
                    contains = true;
                }
            }

            if (contains)
            {
                // An existing command is returned unchanged; the caption, icon and other arguments
                // of this call are ignored.
                obj = this[name] as GuiCommand;
            }
            else
            {
                obj = new GuiCommand(name, caption, tooltipText, description, category, icon, shortcut);
                // base.Add throws on a duplicate key, which the loop above rules out.
                base.Add(name, obj);
            }

            return obj;
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Event handler for the Windows.ActiveSelectedObjectChanged event.
        /// </summary>
        /// <param name="sender">The window which fired the event.</param>
        /// <param name="e">The event data (never null)</param>
        void OnWindowsActiveSelectedObjectChanged(object sender, EventArgs e)
        {
            // A switch to no selection leaves the states of the previous selection as they are.
            if (windows != null && windows.ActiveSelectedObject != null)
            {
                IWindow window = Windows.Current;
                object selectedObject = Windows.ActiveSelectedObject;
                
                // Deactivate GuiCommands' states for previously selected object
                if (previouslySelectedType != null)
                {
                    // Try to access type specific event handler
                    if (typeHandlerDictionary.ContainsKey(previouslySelectedType))
                    {
                        typeHandlerDictionary[previouslySelectedType].FireDeactivateGuiCommandStatesForSelectionEvent(window, selectedObject);
                    }

                    // Try to access base type specific event handler
                    foreach (Type baseType in baseTypeHandlerDictionary.Keys)
                    {
                        if (baseType.IsAssignableFrom(previouslySelectedType))
                        {
                            baseTypeHandlerDictionary[baseType].FireDeactivateGuiCommandStatesForSelectionEvent(window, selectedObject);
                        }
                    }
                }
                
                // Remember the type of the previously selected object
                previouslySelectedType = selectedObject.GetType();
                
                // Activate GuiCommands' states for freshly selected object
                
                // Try to access type specific event handler
                if (typeHandlerDictionary.ContainsKey(selectedObject.GetType()))
                {
                    typeHandlerDictionary[selectedObject.GetType()].FireActivateGuiCommandStatesForSelectionEvent(window, selectedObject);
                }

                // Try to access base type specific event handler
                foreach (Type baseType in baseTypeHandlerDictionary.Keys)
                {
                    if (baseType.IsInstanceOfType(selectedObject))
                    {
                        baseTypeHandlerDictionary[baseType].FireActivateGuiCommandStatesForSelectionEvent(window, selectedObject);
                    }
                }
            }
        }

        /// <summary>
        /// Event handler for the Windows.ActiveSelectedObjectsChanged event.
        /// </summary>
        /// <param name="sender">The window which fired the event.</param>
        /// <param name="e">The event data (may be empty but not null)</param>
        void OnWindowsActiveSelectedObjectsChanged(object sender, EventArgs e)
        {
            if (windows != null && windows.ActiveSelectedObjects != null)
            {
                IWindow window = Windows.Current;
                object[] selectedObjects = Windows.ActiveSelectedObjects;

                // Deactivate GuiCommands' states for last multiple selection
                if (previouslySelectedType != null)
                {
                    // Try to access type specific event handler
                    if (typeHandlerDictionary.ContainsKey(previouslySelectedType))
                    {
                        typeHandlerDictionary[previouslySelectedType].FireDeactivateGuiCommandStatesForSelectionEvent(window, selectedObjects);
                    }

                    // Try to access base type specific event handler
                    foreach (Type baseType in baseTypeHandlerDictionary.Keys)
                    {
                        if (baseType.IsAssignableFrom(previouslySelectedType))
                        {
                            baseTypeHandlerDictionary[baseType].FireDeactivateGuiCommandStatesForSelectionEvent(window, selectedObjects);
                        }
                    }
                }

                // Remember the type of the previously selected object
                previouslySelectedType = selectedObjects.GetType();

                // Activate GuiCommands' states for new multiple selection

                // Try to access type specific event handler
                if (typeHandlerDictionary.ContainsKey(typeof(object[])))
                {
                    typeHandlerDictionary[typeof(object[])].FireActivateGuiCommandStatesForMultipleSelectionEvent(window, selectedObjects);
                }
            }
        }

        #endregion

        #region Public helper functions
        /// <summary>
        /// Returns an existing GuiCommand or creates a new one.
        /// </summary>
        /// <param name="name">The name of the command.</param>
        /// <param name="caption">The caption of the command.</param>
        /// <param name="tooltipText">The tooltip of the command.</param>
        /// <param name="description">The description of the command.</param>
        /// <param name="category">The category of the command.</param>
        /// <param name="icon">the Icon of the command.</param>
        /// <param name="shortcut">the shortcut of the command.</param>
        /// <returns>IGuiCommand object.</returns>
        internal IGuiCommand CreateOrGet(string name, string caption, string tooltipText,
            string description, int category, Image icon,
            Keys shortcut)
        {
            GuiCommand guicom = CreateOrGetCommand(name, caption, tooltipText, description, category, icon, shortcut);
            
            return guicom;
        }
        #endregion

        #region IGuiCommands Members

        /// <summary>
        /// Gets the gui command with the specified name.
        /// </summary>
        /// <param name="name">The name of the gui command.</param>
        /// <returns>IGuiCommand object.</returns>
        public IGuiCommand GetGuiCommand(string name, bool enabled)
        {
            IGuiCommand getCommand = null;
            // A key mapped to null is treated as missing.
            if (this.TryGetValue(name, out getCommand) && getCommand != null)
            {

                    return getCommand;
            }
            else
            {
                // A missing name throws instead of returning null.
                throw new GuiCommandNotFoundException(name);
            }
        }
        
        /// <summary>
        /// Gets the gui command with the specified name.
        /// </summary>
        /// <param name="name">The name of the gui command.</param>
        /// <returns>IGuiCommand object.</returns>
        public IGuiCommand GetGuiCommand(string name)
        {
            return this.GetGuiCommand(name, true);
        }
        #endregion

        /// <summary>
        /// Content of the <see cref="UpdateGuiCommandStatesForSelectionEventHandler" /> dictionary.
        /// </summary>
        private class UpdateGuiCommandStateForSelection
        {
            /// <summary>
            /// <see cref="ActivateGuiCommandStatesForSelectionEvent" /> event's internal representation.
            /// </summary>
            private UpdateGuiCommandStatesForSelectionEventHandler updateGuiCommandStatesForSelection = null;

            /// <summary>
            /// <see cref="DeactivateGuiCommandStatesForSelectionEvent" /> event's internal representation.
            /// </summary>
            private UpdateGuiCommandStatesForSelectionEventHandler updateGuiCommandStatesForDeselection = null;

            /// <summary>
            /// <see cref="ActivateGuiCommandStatesForMultipleSelectionEvent" /> event's internal representation.
            /// </summary>
            private UpdateGuiCommandStatesForMultipleSelectionEventHandler updateGuiCommandStatesForMultipleSelection = null;

            /// <summary>
            /// Event is raised on ActiveSelectedObject change.
            /// </summary>
            public event UpdateGuiCommandStatesForSelectionEventHandler ActivateGuiCommandStatesForSelectionEvent
            {
                add
                {
                    updateGuiCommandStatesForSelection += value;
                }
                remove
                {
                    updateGuiCommandStatesForSelection -= value;
                }
            }

            /// <summary>
            /// Event is raised prior to ActiveSelectedObject change.
            /// </summary>
            public event UpdateGuiCommandStatesForSelectionEventHandler DeactivateGuiCommandStatesForSelectionEvent
            {
                add
                {
                    updateGuiCommandStatesForDeselection += value;
                }
                remove
                {
                    updateGuiCommandStatesForDeselection -= value;
                }
            }

            /// <summary>
            /// Event is raised on ActiveSelectedObjects change.
            /// </summary>
            public event UpdateGuiCommandStatesForMultipleSelectionEventHandler ActivateGuiCommandStatesForMultipleSelectionEvent
            {
                add
                {
                    updateGuiCommandStatesForMultipleSelection += value;
                }
                remove
                {
                    updateGuiCommandStatesForMultipleSelection -= value;
                }
            }

            /// <summary>
            /// Fire ActivateGuiCommandStatesForSelectionEvent if there are eventhandlers registered.
            /// </summary>
            /// <param name="sender">The window which fired the event.</param>
            /// <param name="selectedObject">The event data (never null)</param>
            public void FireActivateGuiCommandStatesForSelectionEvent(object sender, object selectedObject)
            {
                if (updateGuiCommandStatesForSelection != null)
                {
                    updateGuiCommandStatesForSelection(sender, selectedObject);
                }
            }

            /// <summary>
            /// Fire DeactivateGuiCommandStatesForSelectionEvent if there are eventhandlers registered.
            /// </summary>
            /// <param name="sender">The window which fired the event.</param>
            /// <param name="selectedObject">The event data (never null)</param>
            public void FireDeactivateGuiCommandStatesForSelectionEvent(object sender, object selectedObject)
            {
                if (updateGuiCommandStatesForDeselection != null)
                {
                    updateGuiCommandStatesForDeselection(sender, selectedObject);
                }
            }

            /// <summary>
            /// Fire ActivateGuiCommandStatesForMultipleSelectionEvent if there are eventhandlers registered.
            /// </summary>
            /// <param name="sender">The window which fired the event.</param>
            /// <param name="selectedObjects">The event data (never null)</param>
            public void FireActivateGuiCommandStatesForMultipleSelectionEvent(object sender, object[] selectedObjects)
            {
                if (updateGuiCommandStatesForMultipleSelection != null)
                {
                    updateGuiCommandStatesForMultipleSelection(sender, selectedObjects);
                }
            }
        }

        /// <summary>
        /// Type-specified UpdateGuiCommandStateForSelection dictionary.
        /// of an implementation.
        /// </summary>
        private Dictionary<Type, UpdateGuiCommandStateForSelection> typeHandlerDictionary = new Dictionary<Type, UpdateGuiCommandStateForSelection>();

        /// <summary>
        /// BaseType-specified UpdateGuiCommandStateForSelection dictionary.
        /// of an implementation.
        /// </summary>
        private Dictionary<Type, UpdateGuiCommandStateForSelection> baseTypeHandlerDictionary = new Dictionary<Type, UpdateGuiCommandStateForSelection>();

        /// <summary>
        /// Remembers the previously selected type to avoid unrequired deactivate events
        /// </summary>
        private Type previouslySelectedType;

        #region Public helper functions
        /// <summary>
        /// Creates/Fills the dictionary if needed and adds an UpdateGuiCommandStateForSelection 
        /// object with the type given in the parameter.
        /// </summary>
        /// <param name="objectType">Type of the object that&apos;s supposed to be added.</param>
        /// <param name="handlerDictionary">Dictionary in which the object has to be added.</param>
        private static void CreateAndFillHandlerDictionary(Type objectType,
            ref Dictionary<Type, UpdateGuiCommandStateForSelection> handlerDictionary)
        {
            // The fields are initialized at construction, so this branch only matters if a null
            // dictionary is passed in.
            if (handlerDictionary == null)
            {
                handlerDictionary = new Dictionary<Type, UpdateGuiCommandStateForSelection>();
            }
            // Entries are created on first registration and never removed, so later registrations
            // for the same type add to the existing multicast delegate instead of overwriting it.
            if (!handlerDictionary.ContainsKey(objectType))
            {
                handlerDictionary.Add(objectType, new UpdateGuiCommandStateForSelection());
            }
        }
        #endregion

        private static void RemoveActivateHandlerFromHandlerDictionary(Type objectType, UpdateGuiCommandStatesForSelectionEventHandler handler, 
            ref System.Collections.Generic.Dictionary<Type, UpdateGuiCommandStateForSelection> handlerDictionary)
        {
            if (handlerDictionary == null)
            {
                handlerDictionary = new Dictionary<Type, UpdateGuiCommandStateForSelection>();
            }
            else if (handlerDictionary.ContainsKey(objectType))
            {
                handlerDictionary[objectType].ActivateGuiCommandStatesForSelectionEvent -= handler;
            }
        }

        private static void RemoveDeactivateHandlerFromHandlerDictionary(Type objectType, UpdateGuiCommandStatesForSelectionEventHandler handler,
            ref System.Collections.Generic.Dictionary<Type, UpdateGuiCommandStateForSelection> handlerDictionary)
        {
            if (handlerDictionary == null)
            {
                handlerDictionary = new Dictionary<Type, UpdateGuiCommandStateForSelection>();
            }
            else if (handlerDictionary.ContainsKey(objectType))
            {
                handlerDictionary[objectType].DeactivateGuiCommandStatesForSelectionEvent -= handler;
            }
        }

        #region IGuiCommands Members

        /// <summary>
        /// Registers a new Type Specific UpdateGuiCommand event handler.
        /// This event is fired whenever the new selection is of the given
        /// type. If there is already an instance provided for such a type
        /// this method will overwrite it.
        /// </summary>
        /// <param name="objectType">The type of selected object the provided
        /// handler shall be called for.</param>
        /// <param name="handler">The event handler.</param>
        public void AddActivateGuiCommandStatesEventHandler(Type objectType, UpdateGuiCommandStatesForSelectionEventHandler handler)
        {
            CreateAndFillHandlerDictionary(objectType, ref typeHandlerDictionary);
            typeHandlerDictionary[objectType].ActivateGuiCommandStatesForSelectionEvent += handler;
        }

        /// <summary>
        /// Removes the registered UpdateGuiCommand event handler.
        /// </summary>
        /// <param name="objectType">The type of selected object the provided
        /// handler shall be removed for.</param>
        /// <param name="handler">The event handler.</param>
        public void RemoveActivateGuiCommandStatesEventHandler(Type objectType, UpdateGuiCommandStatesForSelectionEventHandler handler)
        {
            RemoveActivateHandlerFromHandlerDictionary(objectType, handler, ref typeHandlerDictionary);
        }

        /// <summary>
        /// Registers a new base type specific UpdateGuiCommand event handler.
        /// This event is fired whenever the new selection is of the the base
        /// type of the one provided. If there is already an instance provided 
        /// for such a type this method will overwrite it.
        /// </summary>
        /// <param name="objectType">The base type of selected object the provided
        /// handler shall be called for.</param>
        /// <param name="handler">The event handler.</param>
        public void AddBaseTypeActivateGuiCommandStatesEventHandler(Type objectType, UpdateGuiCommandStatesForSelectionEventHandler handler)
        {
            CreateAndFillHandlerDictionary(objectType, ref baseTypeHandlerDictionary);
            baseTypeHandlerDictionary[objectType].ActivateGuiCommandStatesForSelectionEvent += handler;
        }

        /// <summary>
        /// Removes the registered base type specific UpdateGuiCommand event handler.
        /// </summary>
        /// <param name="objectType">The base type of selected object the provided
        /// handler shall be removed for.</param>
        /// <param name="handler">The event handler.</param>
        public void RemoveBaseTypeActivateGuiCommandStatesEventHandler(Type objectType, UpdateGuiCommandStatesForSelectionEventHandler handler)
        {
            RemoveActivateHandlerFromHandlerDictionary(objectType, handler, ref baseTypeHandlerDictionary);
        }

        /// <summary>
        /// Registers a new Type Specific UpdateGuiCommand event handler.
        /// This event is fired prior the selection is going to change and the new selection
        /// is of the given type. If there is already an instance provided for such a type
        /// this method will overwrite it.
        /// </summary>
        /// <param name="objectType">The type of selected object the provided
        /// handler shall be called for.</param>
        /// <param name="handler">The event handler.</param>
        public void AddDeactivateGuiCommandStatesEventHandler(Type objectType, UpdateGuiCommandStatesForSelectionEventHandler handler)
        {
            CreateAndFillHandlerDictionary(objectType, ref typeHandlerDictionary);
            typeHandlerDictionary[objectType].DeactivateGuiCommandStatesForSelectionEvent += handler;
        }

        /// <summary>
        /// Removes the registered UpdateGuiCommand event handler.
        /// </summary>
        /// <param name="objectType">The type of selected object the provided
        /// handler shall be removed for.</param>
        /// <param name="handler">The event handler.</param>
        public void RemoveDeactivateGuiCommandStatesEventHandler(Type objectType, UpdateGuiCommandStatesForSelectionEventHandler handler)
        {
            RemoveDeactivateHandlerFromHandlerDictionary(objectType, handler, ref typeHandlerDictionary);
        }

        /// <summary>
        /// Registers a new base type specific UpdateGuiCommand event handler.
        /// This event is fired prior the selection is going to change and the new selection
        /// is of the the base type of the one provided. If there is already an instance provided 
        /// for such a type this method will overwrite it.
        /// </summary>
        /// <param name="objectType">The base type of selected object the provided
        /// handler shall be called for.</param>
        /// <param name="handler">The event handler.</param>
        public void AddBaseTypeDeactivateGuiCommandStatesEventHandler(Type objectType, UpdateGuiCommandStatesForSelectionEventHandler handler)
        {
            CreateAndFillHandlerDictionary(objectType, ref baseTypeHandlerDictionary);
            baseTypeHandlerDictionary[objectType].DeactivateGuiCommandStatesForSelectionEvent += handler;
        }

        /// <summary>
        /// Removes the registered base type specific UpdateGuiCommand event handler.
        /// </summary>
        /// <param name="objectType">The base type of selected object the provided
        /// handler shall be removed for.</param>
        /// <param name="handler">The event handler.</param>
        public void RemoveBaseTypeDeactivateGuiCommandStatesEventHandler(Type objectType, UpdateGuiCommandStatesForSelectionEventHandler handler)
        {
            RemoveDeactivateHandlerFromHandlerDictionary(objectType, handler, ref baseTypeHandlerDictionary);
        }

        #endregion
    }
}
