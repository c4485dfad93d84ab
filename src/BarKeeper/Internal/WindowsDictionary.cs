using System;
using System.Collections.Generic;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
  /// <summary>
  /// This is the dictionary of all windows. It tracks the current window and
  /// forwards the selection of the current window.
  /// </summary>
  [Serializable]
  public class WindowsDictionary : Dictionary<string, IWindow>, IWindows
  {
    /// <summary>
    /// The change handlers take both kinds from the window, which holds at most one of them, so at
    /// most one of activeSelectedObject and activeSelectedObjects stays set.
    /// </summary>
    private object activeSelectedObject;
    private object[] activeSelectedObjects;
    private IWindow current;

    /// <summary>
    /// The current window. Setting another window takes over its selection.
    /// </summary>
    public IWindow Current
    {
      get
      {
        return this.current;
      }
      set
      {
        // Assigning the same window again does nothing and raises no events.
        if (value != this.current)
        {
          if (this.current != null)
          {
            this.activeSelectedObject = null;
            this.activeSelectedObjects = null;
            // The old window is unsubscribed before it is replaced, so its later selection changes
            // no longer reach this dictionary.
            this.current.SelectedObjectChanged -= new EventHandler(this.current_SelectedObjectChanged);
            this.current.SelectedObjectsChanged -= new EventHandler(this.current_SelectedObjectsChanged);
          }

          this.current = value;

          if (this.current != null)
          {
            // A single selected object takes precedence, and the selected objects are taken only
            // when it is null.
            if (this.Current.SelectedObject != null)
            {
              this.activeSelectedObject = this.Current.SelectedObject;
            }
            else if (this.Current.SelectedObjects != null)
            {
              this.activeSelectedObjects = this.Current.SelectedObjects;
            }
            this.current.SelectedObjectChanged += new EventHandler(this.current_SelectedObjectChanged);
            this.current.SelectedObjectsChanged += new EventHandler(this.current_SelectedObjectsChanged);
          }

          // All three events fire on every switch, even when the selection did not change. The
          // selection events fire first, so CurrentChanged handlers already see the new window's
          // selection.
          this.FireActiveSelectedObjectChanged();
          this.FireActiveSelectedObjectsChanged();
          this.FireCurrentChanged();
        }
      }
    }

    /// <summary>
    /// Occurs when the current window has changed.
    /// </summary>
    public event EventHandler CurrentChanged;

    private void FireCurrentChanged()
    {
      if (this.CurrentChanged != null)
      {
        EventArgs args = new EventArgs();
        this.CurrentChanged(this, args);
      }
    }

    private void current_SelectedObjectChanged(object sender, EventArgs e)
    {
      // Senders that are not an IWindow are ignored.
      IWindow window = sender as IWindow;
      if (window != null)
      {
        // The comparison is by reference. A new array with the same contents counts as a change,
        // while changing the same array in place does not.
        if (this.activeSelectedObject != window.SelectedObject)
        {
          this.activeSelectedObject = window.SelectedObject;
          this.FireActiveSelectedObjectChanged();
        }
        if (this.activeSelectedObjects != window.SelectedObjects)
        {
          this.activeSelectedObjects = window.SelectedObjects;
          this.FireActiveSelectedObjectsChanged();
        }
      }
    }

    private void current_SelectedObjectsChanged(object sender, EventArgs e)
    {
      IWindow window = sender as IWindow;
      if (window != null)
      {
        if (this.activeSelectedObjects != window.SelectedObjects)
        {
          this.activeSelectedObjects = window.SelectedObjects;
          this.FireActiveSelectedObjectsChanged();
        }
        if (this.activeSelectedObject != window.SelectedObject)
        {
          this.activeSelectedObject = window.SelectedObject;
          this.FireActiveSelectedObjectChanged();
        }
      }
    }

    /// <summary>
    /// The selected object of the current window.
    /// </summary>
    public object ActiveSelectedObject
    {
      get
      {
        return this.activeSelectedObject;
      }
    }

    /// <summary>
    /// Occurs when the selected object of the current window has changed.
    /// </summary>
    public event EventHandler ActiveSelectedObjectChanged;

    private void FireActiveSelectedObjectChanged()
    {
      if (this.ActiveSelectedObjectChanged != null)
      {
        EventArgs args = new EventArgs();
        this.ActiveSelectedObjectChanged(this, args);
      }
    }

    /// <summary>
    /// The selected objects of the current window.
    /// </summary>
    public object[] ActiveSelectedObjects
    {
      get
      {
        return this.activeSelectedObjects;
      }
    }

    /// <summary>
    /// Occurs when the selected objects of the current window have changed.
    /// </summary>
    public event EventHandler ActiveSelectedObjectsChanged;

    private void FireActiveSelectedObjectsChanged()
    {
      if (this.ActiveSelectedObjectsChanged != null)
      {
        EventArgs args = new EventArgs();
        this.ActiveSelectedObjectsChanged(this, args);
      }
    }
  }
}
