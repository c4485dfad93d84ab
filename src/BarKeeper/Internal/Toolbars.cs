using torneTec.SystemDesk.Components.Properties;

using System;
using System.Collections.Generic;

using BarKeeper.Interfaces.Exceptions;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
  /// <summary>
  /// This is the internal dictionary containing all toolbars. This class must not know the interface decoupling type.
  /// IToolbar is the decoupling interface for all toolbar properties stored in the dictionary class.
  /// The implementation of this dictionary contain the property toolbar and a toolbar collection.
  /// These collection of toolbars is the restriction of this class to only store toolbars, this is enforced by the IToolbars interface.
  /// This interface to view the dictionary access handling and property type enforced.
  /// </summary>
  internal class Toolbars :  Dictionary<string,IToolbar>, IToolbars
  {        
    /// <summary>
    /// Create a new internal Toolbar instance and add them to the dictionary.
    /// The internal GUI decoupling mechanism is enforced by the internal GuiCommand mechanism of the Toolbar
    /// wrapper.
    /// This mechanism is hidden. Any double-create or available icon is not handled by the BarKeeper
    /// decoupling wrapper. All this behavior is passed to the underlying DevExpress framework.
    /// If the function will fail by an internal DevExpress function call, the exceptions are not caught by the injected wrapper.
    /// </summary>
    /// <param name="Name">The primary key of the dictionary.</param>
    /// <param name="Caption">The visible, hidden caption of the toolbar </param>
    /// <param name="Docked">dock (true)  or floating (false) </param>
    /// <param name="Visible">Set the visibility of the toolbar in the bar manager enviroment.</param>
    /// <returns></returns>
    public IToolbar CreateOrGet(string Name, string Caption, bool Docked, bool Visible)
    {
      Toolbar toolbar;

      bool toolbarAlreadyExist = false;

      // Every stored value must be a Toolbar, or the cast throws InvalidCastException. The scan
      // compares bar names while the lookup below uses the key, so the two must stay equal.
      foreach (Toolbar bar in this.Values)
      {
        if (Name == bar.Name)
        {
          //we already have that bar
          toolbarAlreadyExist = true;
        }
      }

      if (toolbarAlreadyExist)
      {
        //the bar already exist
        //get the bar.
        toolbar = this[Name] as Toolbar;
      }
      else
      {
        //the bar does not exist
        //create it
        toolbar = new Toolbar(Name, Caption, Docked, Visible);

        //add the bar to the bar dictionary of the BarKeeper
        this.Add(Name, toolbar);
      }

      //set the visibility of the bar
      if (toolbar != null)
      {
        // Visibility is applied on every call, so calling with false hides a toolbar that is
        // already shown.
        toolbar.Visible = Visible;
        toolbar.BarKeeperToolbar.Visible = Visible;
      }

      return toolbar;
    }

    /// <summary>
    /// Returns the toolbar instance by key Name. 
    /// </summary>
    /// <param name="Name">The key of the dictionary full filled.</param>
    /// <returns>The instance of the toolbar.</returns>
    public IToolbar GetToolbar(string Name)
    {
      //the toolbar object
      IToolbar toolbar = null;
      
      //search for the toolbar object
      if (this.TryGetValue(Name, out toolbar) && (null != toolbar))
      {
        //got the toolbar with name key Name
        // A missing key or a stored null throws ToolbarNotFoundException.
        return toolbar;
      }
      else
      {
        //throw System... Exception and let them propagate to the user
        throw new ToolbarNotFoundException(Name);
      }
    }

    /// <summary>
    /// This is the method to wipe-out any user arrangement made during the serivce lab runtime.
    /// This is also used by the BarKeeper adapter to wipe-out the user arrangement for repeated start of 
    /// SystemDesk.
    /// </summary>
    public void ArrangeToolbarLayoutDefault()
    {
      //iterate through each toolbar object in this dictionary
      foreach (Toolbar toolbar in this.Values)
      {
        //arrange the layout by each object.
        toolbar.ArrangePosition();
      }
    }
  }
}
