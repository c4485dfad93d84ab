using System;

using DevExpress.XtraBars;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
  /// <summary>
  /// This is the wrapping class that encapsulate the toolbar from BarKeeper.
  /// </summary>
  internal class Toolbar : IToolbar
  {

    #region private fields

    /// <summary>
    /// The DevExpress bar wrapped by this toolbar.
    /// </summary>
    private DevExpress.XtraBars.Bar barKeeperToolbar;

    private Buttons accessButtons;


    /// <summary>
    /// This is the order of the creation.
    /// It is readonly because only the constructor should use it for 
    /// setting its value.
    /// </summary>
    private readonly Int32 position;

    #endregion

    /// <summary>
    /// This is the access to the DevExpress used BarKeeper instance.
    /// This access is used by the BarKeeper to call the DevExpress function not handled by the BarKeeperPart.
    /// This is for example used by the BarKeeper to arrange the items in the toolbar.
    /// </summary>
    public DevExpress.XtraBars.Bar BarKeeperToolbar
    {
      get
      {
        return barKeeperToolbar;
      }
    }

    /// <summary>
    /// This is the internal access to get the DevExpress Buttons instance.
    /// </summary>
    internal Buttons AccessButtons
    {
      get
      {
        return this.accessButtons;
      }
    }

    /// <summary>
    /// This is the constructor of the internal decoupling class for the toolbar.
    /// </summary>
    /// <param name="name">The name of the toolbar bar, this is access key for the dictionary in the BarKeeperPart instance.</param>
    /// <param name="caption">The caption of the toolbar.</param>
    /// <param name="docked">Is the toolbar docked.</param>
    /// <param name="visible">Is the toolbar visible.</param>
    public Toolbar(string name, string caption, bool docked, bool visible)
    {
      // The buttons collection is created first, so it exists for the whole life of the toolbar.
      this.accessButtons = new Buttons(this);    
      // The bar must exist before the property setters below, because they write straight into it.
      this.barKeeperToolbar = new DevExpress.XtraBars.Bar(BarKeeperPart.GlobalBarManager);

      this.Name = name;
      this.Caption = caption;
      this.Docked = docked;
      this.Visible = visible;
      // The position is the manager's bar count read before the explicit Add. Toolbars created
      // later get higher positions, so ArrangePosition lays them out in creation order.
      this.position = BarKeeperPart.GlobalBarManager.Bars.Count;
      
      //adding the toolbar to the DevExpress bar manager.
      BarKeeperPart.GlobalBarManager.Bars.Add(barKeeperToolbar);
    }

    /// <summary>
    /// This puts back the creation position over any column set by the user. The change is batched
    /// between BeginUpdate and EndUpdate and then repainted.
    /// </summary>
    internal void ArrangePosition()
    {
      this.barKeeperToolbar.BeginUpdate();

      this.barKeeperToolbar.DockCol = this.position;

      this.barKeeperToolbar.EndUpdate();

      this.barKeeperToolbar.Invalidate();
    }

    #region IToolbar Members

    /// <summary>
    /// The access to the button instance for registering a new button to the toolbar.
    /// </summary>
    public IButtons Buttons
    {
      get
      {
        return AccessButtons;
      }
    }

    /// <summary>
    /// This is the access to the name of the toolbar.
    /// Any call to the BarKeeper DevExpress creation call must update the internal BarKeeper toolbar 
    /// instance, too. Therefore it is important to note this references to the internal BarKeeper toolbar
    /// instance.
    /// </summary>
    public string Name
    {
      get
      {
        return this.barKeeperToolbar.BarName;
      }
      set
      {
        // A null name is ignored. The key in Toolbars keeps the old name, while its scan compares
        // against this bar name.
        if (value != null)
        {
          this.barKeeperToolbar.BarName = value;
        }
      }
    }

    /// <summary>
    /// This is the access to the caption of the toolbar.
    /// Any call to the BarKeeper DevExpress creation call must update the internal BarKeeper toolbar 
    /// instance, too. Therefore it is important to note this references to the internal BarKeeper toolbar
    /// instance.
    /// </summary>
    public string Caption
    {
      get
      {
        return this.barKeeperToolbar.Text;
      }
      set
      {
        if (value != null)
        {
          this.barKeeperToolbar.Text = value;
        }
      }
    }

    /// <summary>
    /// This is the access to the boolean value to dock or floating the toolbar.
    /// Any call to the BarKeeper DevExpress creation call must update the internal BarKeeper toolbar 
    /// instance, too. Therefore it is important to note this references to the internal BarKeeper toolbar
    /// instance.
    /// </summary>
    public bool Docked
    {
      // Any dock style other than None counts as docked, including Left, Right and Bottom.
      get
      {
        bool docked = true;
        if (this.barKeeperToolbar.DockStyle == BarDockStyle.None)
        {
          docked = false;
        }

        return docked;
      }
      set
      {
        if (value)
        {
          // Passing through Left makes the Top assignment always a change, even when the bar is
          // already docked at the top.
          this.barKeeperToolbar.DockStyle = BarDockStyle.Left;
          this.barKeeperToolbar.DockStyle = BarDockStyle.Top;
        }
        else
        {
          this.barKeeperToolbar.DockStyle = BarDockStyle.None;
        }
      }
    }

    /// <summary>
    /// This is the access to the boolean property. 
    /// Setting true is like to show the toolbar, otherwise will the toolbar hide.
    /// Any call to the BarKeeper DevExpress creation call must update the internal BarKeeper toolbar 
    /// instance, too. Therefore it is important to note this references to the internal BarKeeper toolbar
    /// instance.
    /// </summary>
    public bool Visible
    {
      get
      {
        return this.barKeeperToolbar.Visible;
      }
      set
      {
        // The value is written straight to the bar, so the getter also reflects changes the user
        // makes to the bar.
        this.barKeeperToolbar.Visible = value;
      }
    }

    #endregion

  }
}
