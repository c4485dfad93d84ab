using System;

using torneTec.SystemDesk.Components.Properties;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
  /// <summary>
  /// This is the specialized type of the BarKeeper Window.
  /// A static variable of this window is available at the GUI outside.
  /// Therefor the static type and variable name must be known and the IIDIEBase interface is not used.
  /// </summary>
  public class DynamicWindows : WindowsDictionary, IDynamicWindows
  {
    private TabHeader accessTabHeader;

    /// <summary>
    /// This is the class access to the tabheader. The interface decoupled IWindows is not used at this place.
    /// The static wrapper is available at runtime and must not be handled by the BarKeeper.
    /// </summary>
    internal TabHeader AccessTabHeader
    {
      get 
      { 
        return this.accessTabHeader;
      }
    }

    /// <summary>
    /// Creates a new instance of the Window wrapper class.
    /// This wrapper is specialized for the dynamic windows created by the user.
    /// </summary>
    public DynamicWindows()
      : base()
    {
      // The tab header receives this dictionary, so it is created only after the base dictionary
      // is ready.
      this.accessTabHeader = new TabHeader(this);
    }

    /// <summary>
    /// This is used to create a window.
    /// </summary>
    /// <param name="name">The name of the window must be unique.</param>
    /// <param name="caption">The caption of the window must be unique.</param>
    /// <param name="initialDockState">The initial docking style when created.</param>
    /// <param name="visibility">The initial visibility is a hidden or an open window.</param>
    /// <returns>The specialized Window accessor variable.</returns>
    public IWindow Create(string name, string caption, DockingState initialDockState, bool visibility)
    {
      // A taken name is refused with an ArgumentException carrying the window name before the
      // window is built, so no stray form or dock panel stays behind.
      if (this.ContainsKey(name))
      {
        throw new ArgumentException(Resources.ExceptionDynamicWindowsCreate, name);
      }
      Window window = new Window(name, caption, initialDockState, visibility, this.accessTabHeader, this);
      this.Add(name, window);
      BarKeeperPart.InternalWindowList.Add(window);
      return window;
    }

    /// <summary>
    /// Access the tabheader.
    /// </summary>
    public ITabHeader TabHeader
    {
      get 
      { 
        return this.AccessTabHeader;
      }
    }
    
    /// <summary>
    /// This is a mandatory interface for the host
    /// </summary>
    public System.Windows.Forms.Form ActiveMdiChild
    {
      get
      {
        // This is read live from the main form, so it can differ from Current.
        return torneTec.SystemDesk.Components.BarKeeper.Internal.BarKeeperPart.ApplicationMainForm.ActiveMdiChild;
      }
    }

    /// <summary>
    /// This is a mandatory interface for the host
    /// </summary>
    public System.Windows.Forms.Control ActiveControl
    {
      get
      {
        return torneTec.SystemDesk.Components.BarKeeper.Internal.BarKeeperPart.ApplicationMainForm.ActiveControl;
      }
    }

    /// <summary>
    /// Sets the focus into the MDI-Child with the given name.
    /// </summary>
    /// <param name="name">Name of the new active MDI-Child.</param>
    public void ActivateMdiChild(string name)
    {
      // Children are matched by Form.Name, not by the dictionary key. Every match is activated in
      // turn, so the last one ends up active, and no match does nothing.
      for( int i = 0; i < torneTec.SystemDesk.Components.BarKeeper.Internal.BarKeeperPart.ApplicationMainForm.MdiChildren.Length; i++)
      {
        if( torneTec.SystemDesk.Components.BarKeeper.Internal.BarKeeperPart.ApplicationMainForm.MdiChildren[i].Name == name)
        {
          torneTec.SystemDesk.Components.BarKeeper.Internal.BarKeeperPart.ApplicationMainForm.MdiChildren[i].Activate();
        }
      }
    }

    /// <summary>
    /// Cascade mdi windows.
    /// </summary>
    public void Cascade()
    {
      BarKeeperPart.CascadeMdiWindows();
    }

    /// <summary>
    /// Tile mdi windows horizontally.
    /// </summary>
    public void TileHorizontally()
    {
      BarKeeperPart.TileHorizontalMdiWindows();
    }

    /// <summary>
    /// Tile mdi windows vertically.
    /// </summary>
    public void TileVertically()
    {
      BarKeeperPart.TileVerticalMdiWindows();
    }

    /// <summary>
    /// Close all windows.
    /// </summary>
    public void CloseAll()
    {
      BarKeeperPart.CloseAllWindows();
    }

    /// <summary>
    /// Close the window with the given name.
    /// </summary>
    /// <param name="name">The name of the window which should be closed.</param>
    public void Close(string name)
    {
      // An unknown name is ignored.
      if (this.ContainsKey(name))
      {
        this[name].Close();
      }
    }

    /// <summary>
    /// This method allow the user to switch the workbook mode of his current instance dynamically by code.
    /// </summary>
    /// <param name="state">The workbook switch is a state that could be set from outside the BarKeeper.</param>
    public void WorkbookMode(bool state)
    {
      foreach (StandardMenuItem menuItem in BarKeeperPart.StandardMenuItemList)
      {
        // The handler toggles workbook mode, so it runs only when the requested state differs from
        // the current one. Only the menu item with this fixed name is touched, and if no such item
        // is listed, nothing happens.
        if (menuItem.Name == "WindowWorkbookModeMenuItem" && this.TabHeader.Visible != state)
        {
          menuItem.GuiCommand.CallPrimaryEventHandler(EventArgs.Empty);
        }
      }
    }

  }
}
