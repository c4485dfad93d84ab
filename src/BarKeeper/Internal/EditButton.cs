namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
  /// <summary>
  /// The EditButton wrapper class to encapsulate the EditButton internally.
  /// </summary>
  internal class EditButton : Button, IEditButton 
  {    
    /// <summary>
    /// The constructor for the EditButton implementation.
    /// </summary>
    /// <param name="name">The name of the EditButton.</param>
    /// <param name="guiCommand">The standard guiCommand will be encapsulate in the EditButton.</param>
    public EditButton(string name, IGuiCommand guiCommand)
      : base(name, guiCommand)
    {
      
    }

    #region IEditButton Members
    /// <summary>
    /// Attribute for getting or setting the text in the edit button.
    /// The type is interface decoupled type IEditButton.
    /// </summary>
    public string Text
    {
      // The value is read from whichever item the subtype created. Null comes back as null. For a
      // combo box, any other non-string value yields a fixed message text instead. For a plain
      // edit field, a non-string value throws InvalidCastException.
      get 
      {
        string text = "";
        if (this != null)
        {
          if (this is ComboBoxButton)
          {
            if (this.ComboBoxItem.EditValue == null || this.ComboBoxItem.EditValue is string)
            {
              text = (string)this.ComboBoxItem.EditValue;
            }
            else
            {
              text = "Text-Property is not a string!";
            }
          }

          else
          {
            text = (string)this.EditButtonItem.EditValue;
          }
        }

        return text;
      }
      // A null text is ignored and keeps the current value. Setting a value raises
      // EditValueChanged, and through it the command handler if one was registered.
      set
      {
        if (value != null)
        {
          if (this != null)
          {
            if (this is ComboBoxButton)
            {
              this.ComboBoxItem.EditValue = value;
            }
            else
            {
              this.EditButtonItem.EditValue = value;
            }
          }
        }
      }
    }

    /// <summary>
    /// This is the access accessor to get or set the text width of the edit button.
    /// </summary>
    public int Width
    {
      // The width is passed straight to the item that matches the subtype.
      get
      {
        int width = 0;
        if (this != null)
        {
          if (this is ComboBoxButton)
          {
            width = this.ComboBoxItem.Width;
          }

          else
          {
            width = this.EditButtonItem.Width;
          }
        }

        return width;
      }

      set
      {
        if (this != null)
        {
          if (this is ComboBoxButton)
          {
            this.ComboBoxItem.Width = value;
          }
          else
          {
            this.EditButtonItem.Width = value;
          }
        }    
      }
    }

    #endregion
  }
}
