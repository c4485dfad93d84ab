using torneTec.SystemDesk.Components.Properties;

using System;
using System.Collections.Generic;

using BarKeeper.Interfaces.Exceptions;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
  /// <summary>
  /// This is the internal dictionary containing all buttons of a toolbar. This class must not know the interface decoupling type.
  /// IButton is the decoupling interface for all button properties stored in the dictionary class.
  /// This collection of buttons is the restriction of this class to only store buttons, this is enforced by the IButtons interface.
  /// </summary>
  internal class Buttons : Dictionary<string,IButton>, IButtons
  {
    /// <summary>
    /// This is the toolbar whose bar receives every button created here.
    /// </summary>
    private Toolbar parentToolbar;

    /// <summary>
    /// Creates the button dictionary of a toolbar.
    /// </summary>
    /// <param name="parentToolbar">The toolbar the buttons are added to.</param>
    public Buttons(Toolbar parentToolbar)
    {
      this.parentToolbar = parentToolbar;
    }

    /// <summary>
    /// Create a new internal Button instance and add them to the dictionary.
    /// The internal GUI decoupling mechanism is enforced by the internal GuiCommand mechanism of the Button
    /// wrapper.
    /// This mechanism is hidden. Any double-create or available icon is not handled by the BarKeeper
    /// decoupling wrapper. All this behavior is passed to the underlying DevExpress framework.
    /// If the function will fail by an internal DevExpress function call, the exceptions are not caught by the injected wrapper.
    /// </summary>
    /// <param name="name">The name of the BarKeeperButton</param>
    /// <param name="guiCommand">The internal GUI command.</param>
    /// <param name="beginGroup">Indicates if a new button group will begin.</param>
    /// <returns>The StandardButton as a interface type for user access to cast to the correct type.</returns>
    public IStandardButton CreateOrGetStandardButton(string name, IGuiCommand guiCommand, bool beginGroup )
    {
      // A null command throws ArgumentException, with the button name passed as the parameter
      // name.
      if( null != guiCommand )
      {
        //decoupling case 
        StandardButton button = null;

        bool btnAlreadyExist = false;

        // Every stored value must be a Button, or the cast throws InvalidCastException. The scan
        // matches on Name but the lookup below uses the key, so the two must stay equal.
        foreach (Button value in this.Values)
        {
          if (value is StandardButton)
          {
            if (name == value.Name)
            {
              //we already have that button
              btnAlreadyExist = true;
            }
          }
        }

        if (btnAlreadyExist)
        {
          //the button already exist
          //get the button.

          button = this[name] as StandardButton;

          //set the visibility of the button

          if (button != null)
          {
            if (button.ToolbarItem != null)
            {
              // Button is available. Just update the settings
              button.ToolbarItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
              // For an existing button only visibility and the enabled state come from the new
              // command. Caption, hint, icon and handlers stay from the first command, and
              // beginGroup is ignored.
              button.ToolbarItem.Enabled = guiCommand.Enabled;
            }
          }
        }
        else
        {
          //the bar does not exist
          //create it

          button = new StandardButton(name, guiCommand);

          if (button != null)
          {
            if (button.ToolbarItem != null)
            {
              //button is not available yet.
              button.ToolbarItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
          }

          //add the bar button to the button dictionary of the toolbar before the toolbar, so a
          //name taken by another kind of button throws before the toolbar shows the item.
          this.Add(button.Name, button);

          if (beginGroup)
          {
            //set the new group symbol for the next item in the toolbar.
            this.parentToolbar.BarKeeperToolbar.AddItem(button.ToolbarItem).BeginGroup = true;
          }
          else
          {
            //normal add process.
            this.parentToolbar.BarKeeperToolbar.AddItem(button.ToolbarItem);
          }
        }

        // Return IStandardButton object for user access to cast to the correct type
        return button as IStandardButton;

      }
      else
      {
        //decoupling case is not fulfilled and the arg. exception is thrown.
        throw new ArgumentException(Resources.ExceptionNullGuiCommandButtons,name);
      }
    }

    /// <summary>
    /// Requests a new instance of the StandardButton.
    /// The name is used as key to catch the right type of button.
    /// </summary>
    /// <param name="name">The unique button name as key of the button.</param>
    /// <returns>IStandardButton interface type objec as the cast result. The interface IStandardButton must be used for user access.</returns>
    public IStandardButton GetStandardButton(string name)
    {
      IButton button = null;

      // A missing name throws ButtonNotFoundException. A name that holds a non-standard button
      // returns null. A standard button found here is also made visible.
      if (this.TryGetValue(name, out button))
      {
        StandardButton btn = button as StandardButton;
        if (btn != null)
        {
          btn.ToolbarItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
          btn.ToolbarItem.Enabled = btn.GuiCommand.Enabled;
        }
        return button as IStandardButton;
      }
      else
      {
        // button not found
        throw new ButtonNotFoundException(name);
      }
    }
  }
}
