using System;
using DevExpress.XtraBars;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
  /// <summary>
  /// This is the implementation of the IStandardButton class a 
  /// wrapper for the Button class defined above.
  /// </summary>
  internal class StandardButton : Button, IStandardButton
  {
    public StandardButton(string name, IGuiCommand guiCommand):base(name, guiCommand)
    {
    }
    #region IStandardToolbar Members

    /// <summary>
    /// Attribute to access the checked state.
    /// </summary>
    public bool Checked
    {
      get
      {
        return this.ToolbarItem.Down;
      }
      set
      {
        // Down only takes effect on check-style buttons, so the style is switched to Check before
        // the button is pressed. Clearing restores the default style, and the button no longer
        // stays pressed.
        if(value)
        {
          this.ToolbarItem.ButtonStyle = BarButtonStyle.Check;

          this.ToolbarItem.Down = true;

          return;
        }
        
        this.ToolbarItem.ButtonStyle = BarButtonStyle.Default;
        
        this.ToolbarItem.Down = false;
        
      }
    }
        #endregion
    }
}
