using System;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
  /// <summary>
  /// Implementation of the BarKeeper interface IComboBoxButton.
  /// </summary>
  internal class ComboBoxButton : EditButton, IComboBoxButton
  {
    /// <summary>
    /// The item wrapper shares the repository combo box, so entries added through it appear in this
    /// drop-down list.
    /// </summary>
    private ComboBoxItems comboBoxItems;
    private event EventHandler dropDownEventHandler;

    /// <summary>
    /// The constructor to create the combobox button.
    /// </summary>
    /// <param name="name">The name of the ComboBoxButton.</param>
    /// <param name="guiCommand">The IGuiCommand used for the interface decoupling.</param>
    public ComboBoxButton(string name, IGuiCommand guiCommand) : base(name, guiCommand)
    {
      //created the interface used ComboBox item wrapper instance
      this.comboBoxItems = new ComboBoxItems(this.RepositoryComboBox);
    }

    #region IComboBoxButton Members

    /// <summary>
    /// Registers the eventhandler for the dropdown eventhandling.
    /// </summary>
    public event EventHandler DropDownEventHandler
    {
      // The ItemPress subscription is added with the first handler and removed with the last, so
      // one press reaches each handler once.
      add
      {
        if (this.dropDownEventHandler == null)
        {
          this.ComboBoxItem.ItemPress += new DevExpress.XtraBars.ItemClickEventHandler(this.DropDown_ItemClick);
        }
        this.dropDownEventHandler += value;
      }
      remove
      {
        this.dropDownEventHandler -= value;
        if (this.dropDownEventHandler == null)
        {
          this.ComboBoxItem.ItemPress -= new DevExpress.XtraBars.ItemClickEventHandler(this.DropDown_ItemClick);
        }
      }
    }

    /// <summary>
    /// This is the eventhandling private method for the interface eventhandler.
    /// </summary>
    /// <param name="sender">System.Object type param containing the data</param>
    /// <param name="e">System.EventArgs type param containing the global arguments</param> 
    private void DropDown_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      //fire the interface event with the handler parsed arguments
      if (dropDownEventHandler != null)
      {
        // The sender is this ComboBoxButton, not the DevExpress item. The DevExpress click
        // arguments are passed on unchanged.
        dropDownEventHandler(this, e);
      }
    }

    /// <summary>
    /// The access to the ComboBoxItems instance.
    /// </summary>
    public IComboBoxItems ComboBoxItems
    {
      get
      {
        return this.comboBoxItems;
      }
    }

    /// <summary>
    /// The access to the selected item of the ComboBox.
    /// </summary>
    public object SelectedItem
    {
      // SelectedItem and Text read and write the same EditValue, and setting it raises
      // EditValueChanged.
      get
      {
        return this.ComboBoxItem.EditValue;
      }
      set
      {
        this.ComboBoxItem.EditValue = value;
      }
    }

    #endregion
    
  }
}
