using System;
using System.Collections.Generic;

using BarKeeper.Interfaces;

using torneTec.SystemDesk.Components.Properties;
using torneTec.SystemDesk.Components.BarKeeper.Messages;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;

using DevExpress.XtraBars;

using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
    /// <summary>
    /// Internal implementation of <see cref="IGuiCommand"/>.
    /// </summary>
    internal class GuiCommand : IGuiCommand
    {
        #region Fields

        /// <summary>
        /// <see cref="Name"/> property's internal representation.
        /// </summary>
        private string name;

        /// <summary>
        /// <see cref="Caption"/> property's internal representation.
        /// </summary>
        private string caption;

        /// <summary>
        /// <see cref="TooltipText"/> property's internal representation.
        /// </summary>
        private string tooltipText;

        /// <summary>
        /// <see cref="Description"/> property's internal representation.
        /// </summary>
        private string description;

        /// <summary>
        /// <see cref="Category"/> property's internal representation.
        /// </summary>
        private int category;

        /// <summary>
        /// <see cref="Icon"/> property's internal representation.
        /// </summary>
        private Image icon;

        /// <summary>
        /// <see cref="Shortcuts"/> property's internal representation.
        /// </summary>
        private Keys shortcuts;

        /// <summary>
        /// <see cref="Enabled"/> property's internal representation.
        /// </summary>
        private bool enabled;

        /// <summary>
        /// boolean flag for checking if event has a valid owner
        /// </summary>
        private bool eventHasHandler;

        /// <summary>
        /// <see cref="Tag"></see> property's internal representation.
        /// </summary>
        private object tag;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GuiCommand"/> class.
        /// </summary>
        /// <param name="name">
        /// The name to be given to the command.
        /// </param>
        /// <param name="caption">
        /// The caption to be shown at the GUI to identify the command.
        /// </param>
        /// <param name="tooltipText">
        /// Title for the display tooltip.
        /// </param>
        /// <param name="description">
        /// Tooltip's description text.
        /// </param>
        /// <param name="category">
        /// The category the command belongs to.
        /// </param>
        /// <param name="icon">
        /// Icon to be shown at the GUI together with the command's caption.
        /// </param>
        /// <param name="shortcut">
        /// Shortcut the command is available with.
        /// </param>
        public GuiCommand(string name, string caption, string tooltipText,
            string description, int category, Image icon,
            Keys shortcut)
        {
            this.name = name;
            this.caption = caption;
            this.tooltipText = tooltipText;
            this.description = description;
            this.icon = icon;
            shortcuts = shortcut;
            this.category = category;
        }

        #endregion

        #region IGuiCommand Members

        /// <summary>
        /// Gets the command's name.
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Gets the command's caption.
        /// </summary>
        public string Caption
        {
            get { return caption; }
        }

        /// <summary>
        /// Gets the command's title for the display tooltip.
        /// </summary>
        public string TooltipText
        {
            get { return tooltipText; }
        }

        /// <summary>
        /// Gets the command's tooltip's description text.
        /// </summary>
        public string Description
        {
            get { return description; }
        }

        /// <summary>
        /// Gets the command's category.
        /// </summary>
        public int Category
        {
            get { return category; }
        }

        /// <summary>
        /// Gets the command's icon.
        /// </summary>
        public Image Icon
        {
            get { return icon; }
        }

        /// <summary>
        /// Gets the command's shortcut.
        /// </summary>
        public Keys Shortcuts
        {
            get { return shortcuts; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the command can be executed.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                SetEnableState(value);
            }
        }

        /// <summary>
        /// Event sent to client when command's enabled state has changed.
        /// </summary>
        private event EventHandler notifyEnabledChanged;

        /// <summary>
        /// Event sent to client when command's enabled state has changed.
        /// </summary>
        public event EventHandler NotifyEnabledChanged
        {
            add
            {
                notifyEnabledChanged += value;
            }
            remove
            {
                notifyEnabledChanged -= value;
            }
        }

        /// <summary>
        /// Sets the enable dataField of the command
        /// </summary>
        /// <param name="value">
        /// determines the states that should be set
        /// </param>
        private void SetEnableState(bool value)
        {
            // Disabling needs no handler, so every bar button or edit item whose Name matches this
            // command is turned off regardless of subscription state.
            if (!value)
            {
                //disable everytime
                foreach (BarItem item in BarKeeperPart.GlobalBarManager.Items)
                {
                    if (item is BarButtonItem)
                    {
                        BarButtonItem definiteItem = CastToBarButtonItem(item);
                        if (definiteItem.Name == name)
                        {
                            definiteItem.Enabled = false;
                        }
                    }
                    if (item is BarEditItem)
                    {
                        BarEditItem definiteItem = CastToBarEditItem(item);
                        if (definiteItem.Name == name)
                        {
                            definiteItem.Enabled = false;
                        }
                    }
                }
            }
            else
            {
                // Bar items are only enabled while a primary handler is attached, so a command
                // without a handler stays greyed out even though Enabled reports true.
                if (eventHasHandler)
                {
                    foreach (BarItem item in BarKeeperPart.GlobalBarManager.Items)
                    {
                        if (item is BarButtonItem)
                        {
                            BarButtonItem definiteItem = CastToBarButtonItem(item);
                            if (definiteItem.Name == name)
                            {
                                definiteItem.Enabled = true;
                            }
                        }
                        if (item is BarEditItem)
                        {
                            BarEditItem definiteItem = CastToBarEditItem(item);
                            if (definiteItem.Name == name)
                            {
                                definiteItem.Enabled = true;
                            }
                        }
                    }
                }
            }
            // The change notification fires only when the stored flag actually flips; setting the
            // same value twice raises nothing, although the bar items are still updated.
            bool newState = (enabled == value) ? false : true;
            // The field is written even when bar items were left disabled for lack of a handler,
            // so Enabled reflects the requested state, not what the toolbar shows.
            enabled = value;
            if (notifyEnabledChanged != null)
            {
                if (newState)
                {
                    notifyEnabledChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Function that performs a "safe" cast of a BarItem
        /// (BarSubItem may throw an exception) to a BarButtonItem
        /// </summary>
        /// <param name="var">
        /// item to cast to BarButtonItem
        /// </param>
        /// <returns>BarButtonItem</returns>
        private static BarButtonItem CastToBarButtonItem(BarItem var)
        {
            // Returns null for any item that is not a BarButtonItem instead of throwing; callers
            // check the type with "is" first.
            BarButtonItem result =  var as BarButtonItem;

            return result;
        }

        /// <summary>
        /// Function that performs a "safe" cast of a BarItem
        /// (BarSubItem may throw an exception) to a BarEditItem
        /// </summary>
        /// <param name="var">
        /// item to cast to BarEditItem
        /// </param>
        /// <returns>BarEditItem</returns>
        private static BarEditItem CastToBarEditItem(BarItem var)
        {
            BarEditItem result = var as BarEditItem;

            return result;
        }


        /// <summary>
        /// Gets true if there is an event handler for this command.
        /// </summary>
        public bool EventHasHandler
        {
            get { return eventHasHandler; }
        }

        /// <summary>
        /// Primary event that is sent by the command.
        /// </summary>
        private event EventHandler primaryEventHandler;

        /// <summary>
        /// Primary event that is sent by the command.
        /// </summary>
        public event EventHandler PrimaryEventHandler
        {
            add
            {
                //if subscriber is already subscribed, do nothing
                if (eventHasHandler)
                {
                    // A second subscription replaces the first: only one primary handler is kept
                    // per command, and re-adding the same delegate just submits a trace message.
                    if (BarKeeperPart.EventList.Contains(value))
                    {
                        if (primaryEventHandler == value)
                        {
                            if (value == null) { return; }
                            BarKeeperTraceMessage message = new BarKeeperTraceMessage(string.Format(Resources.ExceptionPrimaryEventHandler1GuiCommand, value.Method.Name, name));
                            message.Submit();
                            return;
                        }
                    }
                    // A null handler is ignored here, before the existing handler is cleared, so
                    // passing null never drops the current subscriber.
                    if (value == null) { return; }
                    // Clearing before adding keeps the delegate to a single target, so
                    // Temp_ItemClick invokes exactly one handler.
                    BarKeeperPart.EventList.Remove(primaryEventHandler);
                    primaryEventHandler = null;
                    eventHasHandler = false;
                    primaryEventHandler += value;
                    eventHasHandler = true;
                    // The replaced handler was taken out of EventList above, so a later remove of
                    // it does nothing.
                    BarKeeperPart.EventList.Add(value);
                    BarKeeperTraceMessage mes = new BarKeeperTraceMessage(string.Format(Resources.ExceptionPrimaryEventHandler2GuiCommand, name, value.Method.Name));
                    mes.Submit();
                }
                else
                {
                    // The first subscription also wires ItemClick on the matching bar buttons;
                    // replacements reuse that wiring, so clicks are hooked once per bar item.
                    primaryEventHandler += value;

                    // Reapplies a previously requested Enabled=true now that a handler exists;
                    // eventHasHandler is set first, so the bar items are enabled by this call.
                    eventHasHandler = true;
                    if (enabled)
                    {
                        SetEnableState(true);
                    }
                    foreach (BarItem item in BarKeeperPart.GlobalBarManager.Items)
                    {
                        if (item is BarButtonItem)
                        {
                            BarButtonItem definiteItem = CastToBarButtonItem(item);
                            if (definiteItem.Name == name)
                            {
                                definiteItem.ItemClick += Temp_ItemClick;
                            }
                        }
                    }
                    BarKeeperPart.EventList.Add(value);
                }
            }
            remove
            {
                // EventList is shared through BarKeeperPart across all commands, so this check can
                // pass for a handler registered on a different command.
                if (!BarKeeperPart.EventList.Contains(value))
                {
                    //never added.. do nothing
                    return;
                }
                // Removing the handler also disables the command and its bar items, so after a
                // later re-subscription Enabled must be set to true again.
                eventHasHandler = false;
                Enabled = false;
                primaryEventHandler -= value;
                foreach (BarItem item in BarKeeperPart.GlobalBarManager.Items)
                {
                    if (item is BarButtonItem)
                    {
                        BarButtonItem definiteItem = CastToBarButtonItem(item);
                        if (definiteItem.Name == name)
                        {
                            definiteItem.ItemClick -= Temp_ItemClick;
                        }
                    }
                }
                BarKeeperPart.EventList.Remove(value);
            }
        }

        private void Temp_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Each toolbar click runs inside a user transaction named after the clicked bar item.
            using (UserTransactionManager.CreateTransaction("BarKeeper.GuiCommand: " + e.Item.Name, UserTransactionType.Command))
            {
                primaryEventHandler(this, e);
            }
        }


        /// <summary>
        /// Primary function that performs the "CommandClick" of the BarItem.
        /// </summary>
        /// <param name="e">Event's destination and data e.g. contains the selected target.</param>
        public void CallPrimaryEventHandler(EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(global::torneTec.SystemDesk.Core.Enumerations.UserTransactionType.Command))
            {
                // Programmatic calls are dropped silently when no handler is attached or the
                // command is disabled, and then the follow-up notification is not raised either.
                if (primaryEventHandler != null && Enabled)
                {
                    primaryEventHandler(this, e);

                    // Raised only after the primary handler returns without throwing, within the
                    // same transaction.
                    if (notifyPrimaryEventHandlerWasCalled != null)
                    {
                        notifyPrimaryEventHandlerWasCalled(this, e);
                    }
                }
            }
        }

        /// <summary>
        /// Event that can be subscribed to and which is sent after <see cref="PrimaryEventHandler"/> was processed by ControlDesk.        /// 
        /// </summary>
        private event EventHandler notifyPrimaryEventHandlerWasCalled;

        /// <summary>
        /// Event that can be subscribed to and which is sent after <see cref="PrimaryEventHandler"/> was processed by ControlDesk.        /// 
        /// </summary>
        public event EventHandler NotifyPrimaryEventHandlerWasCalled
        {
            add
            {
                notifyPrimaryEventHandlerWasCalled += value;
            }
            remove
            {
                notifyPrimaryEventHandlerWasCalled -= value;
            }
        }

        /// <summary>
        /// This property can be used in a user defined application to hold objects of any type.
        /// </summary>
        public object Tag
        {
            get
            {
                return tag;
            }
            set
            {
                tag = value;
            }
        }



        #endregion
    }
}
