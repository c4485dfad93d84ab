using System.Collections.Generic;

using DevExpress.XtraEditors.Repository;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
  /// <summary>
  /// The implementation of the IComboBoxItems.
  /// This collection encapsulate the comboBox items and does not directly manage the comboBox object.
  /// The collection wrapper and the comboBox is decoupled by the internal decoupling mechanism.
  /// </summary>
  internal class ComboBoxItems : System.Collections.CollectionBase, IComboBoxItems
  {
    /// <summary>
    /// Nothing is stored in the CollectionBase list itself, so Count and the other inherited
    /// members always see an empty list. The entries live in the repository combo box and are
    /// shared by every bar item linked to it.
    /// </summary>
    RepositoryItemComboBox comboBox;

    /// <summary>
    /// The constructor to set the parameter attribute.
    /// </summary>
    /// <param name="repositoryComboBox">The repository combobox instance.</param>
    public ComboBoxItems(RepositoryItemComboBox repositoryComboBox)
    {
      this.comboBox = repositoryComboBox;
    }

    /// <summary>
    /// Add an item to the combobox.
    /// </summary>
    /// <param name="item"></param>
    public virtual void Add(object item)
    {
      this.comboBox.Items.Add(item);
    }

    /// <summary>
    /// Add an array of objects to the combobox items.
    /// </summary>
    /// <param name="items">An array of comboBox items.</param>
    public void AddRange(object[] items)
    {
      this.comboBox.Items.AddRange(items);
    }

    /// <summary>
    /// Remove an item from the combobox item instance.
    /// </summary>
    /// <param name="item"></param>
    public virtual void Remove(object item)
    {
      this.comboBox.Items.Remove(item);
    }
  }
}
