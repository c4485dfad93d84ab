using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using torneTec.SystemDesk.Components.BarKeeper.Messages;
using torneTec.SystemDesk.Components.Properties;
using IContainer=System.ComponentModel.IContainer;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
	/// <summary>
	/// Window data of an physical <see cref="DevExpress.XtraBars.Docking.DockPanel"/> or an MDI <see cref="System.Windows.Forms.Form"/>.
	/// </summary>
	/// <remarks>
	/// When <see cref="Window.DockState"/> = <see cref="DockingState.MdiWindow"/> then a <see cref="System.Windows.Forms.Form"/> with a <see cref="System.Windows.Forms.Control"/> is created
	/// otherwise a <see cref="DevExpress.XtraBars.Docking.DockPanel"/> with a <see cref="System.Windows.Forms.Control"/> is created.
	/// </remarks>
	internal class Window : IWindow
	{
		/// <summary>
		/// <see cref="object">Object</see> for selection in the property grid besides the <see cref="BarButtonItem"/>'s for control bars.
		/// </summary>
		private object selectedObject;
		/// <summary>
		/// Array of <see cref="object"/>'s for selection in the property grid besides the <see cref="BarButtonItem"/>'s for control bars.
		/// </summary>
		private object[] selectedObjects;
		/// <summary>
		/// A menu item for the control bar.
		/// </summary>
		private BarButtonItem controlbarsMenuItem; 
		/// <summary>
		/// true, if window is a control bar
		/// (false indicates, that window is <see cref="DockingState.MdiWindow"/>)
		/// </summary>
		private bool isThisControlbarWindow;
		/// <summary>
		/// The dock panel created for this window.
		/// </summary>
		public DockPanel openPanel;

		public BarButtonItem ControlbarsMenuItem
		{
			get { return controlbarsMenuItem; }
		}
		private DockPanel barKeeperPanel; // dock panel which encapsulate App. Control
	
		private List<DockPanel> bottomWindows = new List<DockPanel>();
		private List<DockPanel> leftWindows = new List<DockPanel>();
		private List<DockPanel> rightWindows = new List<DockPanel>();
		private List<DockPanel> topWindows = new List<DockPanel>();
		private List<DockPanel> floatWindows = new List<DockPanel>();
		private Form barKeeperMDIForm; // form panel which encapsulate App. Control
		
		private DockingState dockState;
		private Control content;
		private Icon windowIcon;
		private int windowIconImageIndex;
		private bool windowIconImageIndexWasSet;
		private FormWindowState state;
		/// <summary>
		/// When the window tab is selected but the window's size has been changed then this is set to true.
		/// </summary>
		private bool windowStateChanged;
		private bool controlbarMenuItemState;

		private TabHeader tabHeaderReferenz;
		private WindowsDictionary windowsCollection;

		#region Constructor

		/// <summary>
		/// Window constructor
		/// </summary>
		/// <param name="name">Window name.</param>
		/// <param name="caption">Window caption.</param>
		/// <param name="initialDockState">Window dock state.</param>
		/// <param name="visibility">Window visibility</param>
		/// <param name="tabHeaderReferenz">Window reference to been editable window header container.</param>
		/// <param name="windowsCollection">Window reference to globally available window container.</param>
		public Window(string name, string caption, DockingState initialDockState, bool visibility, TabHeader tabHeaderReferenz, WindowsDictionary windowsCollection)
		{
			this.tabHeaderReferenz = tabHeaderReferenz;
			this.windowsCollection = windowsCollection;

			// MDI windows get a form but no menu item, so controlbarsMenuItem stays null for them
			// and its handlers must not run.
			if (initialDockState == DockingState.MdiWindow)
			{
				CreateMdiWindow();
				isThisControlbarWindow = false;
				controlbarMenuItemState = false;
			}
			else
			{
				CreatePanel(initialDockState);
				CreateMenuItemForControlbar(name, caption, visibility);
				isThisControlbarWindow = true;
				controlbarMenuItemState = true;
			}

			// Name, Caption and Visible act on the form or panel, so they must be assigned after
			// it is created.
			Name = name;
			Caption = caption;
			dockState = initialDockState;
			Visible = visibility;
			selectedObject = null;
		}

		/// <summary>
		/// Create a MenuItem for a <see cref="DevExpress.XtraBars.Bar"/> which indicates the visibility of the window.
		/// </summary>
		/// <param name="windowName">Name of the MenuItem.</param>
		/// <param name="windowCaption">Caption, hint and description text for the MenuItem.</param>
		/// <param name="windowVisibility">true if the windows is visible [initial state for MenuItem].</param>
		private void CreateMenuItemForControlbar(string windowName, string windowCaption, bool windowVisibility)
		{
			controlbarsMenuItem = new BarButtonItem();
			// The bar manager hands out the Id so that it does not clash with the Ids of other
			// items.
			controlbarsMenuItem.Id = BarKeeperPart.GlobalBarManager.GetNewItemId();
			controlbarsMenuItem.Name = windowName;
			controlbarsMenuItem.Caption = windowCaption;
			controlbarsMenuItem.Hint = windowCaption;
			controlbarsMenuItem.Description = windowCaption;
			
			controlbarsMenuItem.ItemClick += new ItemClickEventHandler(ControlbarsMenuItem_ItemClick);

			controlbarsMenuItem.Down = windowVisibility;
		}

		private void ControlbarsMenuItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			// The panel's own visibility decides the toggle; the Down state of the menu item is
			// only synced from it afterwards.
			if (barKeeperPanel.Visibility == DockVisibility.Hidden)
			{
				barKeeperPanel.Visibility = DockVisibility.Visible;
				this.Visible = true;
			}
			else
			{
				barKeeperPanel.Visibility = DockVisibility.Hidden;
				this.Visible = false;
			}

			this.controlbarsMenuItem.Down = this.Visible;
		}

		/// <summary>
		/// Creates a new MDI Window in the <see cref="BarKeeperPart.ApplicationMainForm"/> with a <see cref="System.Windows.Forms.Form"/> included.
		/// </summary>
		private void CreateMdiWindow()
		{
			barKeeperMDIForm = new Form();
			barKeeperMDIForm.FormClosing += new FormClosingEventHandler(BarKeeperMDIForm_FormClosing);
			barKeeperMDIForm.FormClosed += new FormClosedEventHandler(BarKeeperMDIForm_FormClosed);
			barKeeperMDIForm.Resize += new System.EventHandler(this.BarKeeperMDIForm_Resize);
			barKeeperMDIForm.MdiParent =  BarKeeperPart.ApplicationMainForm;
			
			Control barKeeperMDIFormControl = CreateContentControl();
			barKeeperMDIForm.Controls.Add(barKeeperMDIFormControl);
		}

		private void BarKeeperMDIForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			OnMdiWindowClosing(EventArgs.Empty);
		}

		private void BarKeeperMDIForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			DoSomethingOnDeactivate();
			windowsCollection.Remove(Name);
			BarKeeperPart.InternalWindowList.Remove(this);
			OnMdiWindowClosed(EventArgs.Empty);
		}

		private void BarKeeperMDIForm_Resize(object sender, EventArgs e)
		{
			OnMdiWindowResize(e);
		}

		/// <summary>
		/// Creates a new <see cref="DevExpress.XtraBars.Docking.DockPanel"/> in the <see cref="BarKeeperPart.ApplicationMainForm"/>.
		/// </summary>
		/// <param name="value">The <see cref="DockingState"/> for the new Control Bar.</param>
		/// <remarks>
		/// Panels docked on the same side are docked as tabs into each other.
		/// </remarks>
		private void CreatePanel(DockingState value)
		{
			// AddPanel docks the panel first; DockAsTab then groups it with the panels already on
			// that side.
			barKeeperPanel = BarKeeperPart.GlobalDockManager.AddPanel(TranslateToDockingStyle(value));
			
			switch(barKeeperPanel.Dock)
			{
				case DockingStyle.Bottom:
					DockAsTab(DockingStyle.Bottom, this.bottomWindows);
					break;
				case DockingStyle.Float:
					DockAsTab(DockingStyle.Float, this.floatWindows);
					break;
				case DockingStyle.Left:
					DockAsTab(DockingStyle.Left, this.leftWindows);
					break;
				case DockingStyle.Right:
					DockAsTab(DockingStyle.Right, this.rightWindows);
					break;
				case DockingStyle.Top:
					DockAsTab(DockingStyle.Top, this.topWindows);
					break;
			}

			// The panel ID is built from a shared counter, and the counter is incremented below so
			// the next panel gets a different ID.
			barKeeperPanel.ID = new Guid("00000000" + "-0000-0000-aecb-ae0000000" + BarKeeperPart.WindowGuidAddendum);
			// This is the default size for every new panel, 280 by 280 pixels.
			barKeeperPanel.Size = new Size(280, 280);
			barKeeperPanel.VisibilityChanged +=new VisibilityChangedEventHandler(BarKeeperPanel_VisibilityChanged);
			barKeeperPanel.ClosedPanel += new DockPanelEventHandler(BarKeeperPanel_ClosedPanel);
			barKeeperPanel.DockChanged += new EventHandler(BarKeeperPanel_DockChanged);
			barKeeperPanel.ParentChanged += new EventHandler(BarKeeperPanel_ParentChanged);

			// Create DockPanel content control
			Control barKeeperPanelControl = CreateContentControl(); 
			barKeeperPanel.ControlContainer.Controls.Add(barKeeperPanelControl);
			
			BarKeeperPart.WindowGuidAddendum++;
			openPanel = barKeeperPanel;
		}

		/// <summary>
		/// The list is a fresh instance field, so it holds only the panels found by this one scan.
		/// </summary>
		private static void DockAsTab(DockingStyle dockingStyle, List<DockPanel> list)
		{
			foreach (DockPanel tmpBarPanel in  BarKeeperPart.GlobalDockManager.Panels)
			{	
				if (tmpBarPanel.Dock == dockingStyle)
				{
					list.Add(tmpBarPanel);
				}
			}
			
			if (list.Count > 1)
			{
				//Dock sekvence
				for (int i = 0; i < (list.Count - 1); i++)
				{
					// Each panel is docked as a tab onto the one before it, so all panels with
					// this style end up in one tab group. For three panels A, B, C: B goes onto A,
					// then C onto B.
					list[i + 1].DockAsTab(list[i]);						
				}
			}
		}

		/// <summary>
		/// Occurs when the panel visibility has been changed.
		/// </summary>
		/// <param name="sender">The object that sent this event.</param>
		/// <param name="e">Parameter that contains the panels before and after visibility.</param>
		private void BarKeeperPanel_VisibilityChanged(object sender, VisibilityChangedEventArgs e)
		{
			if (barKeeperPanel.Visibility == DockVisibility.Hidden)
			{
				this.controlbarsMenuItem.Down = false;
			}
			else
			{
				this.controlbarsMenuItem.Down = true;
			}
		}

		/// <summary>
		/// Occurs when the panel is closed.
		/// </summary>
		/// <param name="sender">The object that sent this event.</param>
		/// <param name="e">The parameters which are sent to this events.</param>
		private void BarKeeperPanel_ClosedPanel(object sender, DockPanelEventArgs e)
		{
			DoSomethingOnDeactivate();
		}

		/// <summary>
		/// Occurs if the dock style of the panel has changed.
		/// </summary>
		/// <param name="sender">The object that sent this event.</param>
		/// <param name="e">The parameters which are sent to this events.</param>
		private void BarKeeperPanel_DockChanged(object sender, EventArgs e)
		{
			// A floating panel clears the selected-window GUI state. A docked panel hands the
			// state to whatever control is active.
			if(barKeeperPanel.Dock == DockingStyle.Float)
			{
				//deselct windows menu account
				BarKeeperPart.UpdateGuiElementsOnSelectedWindow(null);
			}
			else
			{
				//if a control is active, update the GUI elements for it
				if (BarKeeperPart.ApplicationMainForm.ActiveControl != null)
				{
					BarKeeperPart.UpdateGuiElementsOnSelectedWindow(BarKeeperPart.ApplicationMainForm.ActiveControl.Name);						
				}	
			}
		}

		/// <summary>
		/// Occurs if the parent has changed.
		/// </summary>
		/// <param name="sender">The object that sent this event.</param>
		/// <param name="e">The parameters which are sent to this events.</param>
		/// <remarks>
		/// <h3>Background</h3>
		/// When inserting a <see cref="DevExpress.XtraBars.Docking.DockPanel"/> into a <see cref="DevExpress.XtraBars.Docking.DockPanel"/>-Set the caption of the parent <see cref="DevExpress.XtraBars.Docking.DockPanel"/> is cleared.
		/// </remarks>
		private void BarKeeperPanel_ParentChanged(object sender, EventArgs e)
		{
			// Only panels hook this handler, so the cast gives a DockPanel here.
			DockPanel child = sender as DockPanel;
			if (child.ParentPanel != null)
			{
				// Clears the caption that the parent panel of a tab group gets when a panel is
				// inserted into it.
				child.ParentPanel.Text = String.Empty;
			}
		}
			
		
		private static DockingStyle TranslateToDockingStyle(DockingState value)
		{
			// Left is also the result for MdiWindow and for any value that is not listed.
			DockingStyle result = DockingStyle.Left;

			switch (value)
			{
				case DockingState.ControlBarLeft:
					result = DockingStyle.Left;
					break;
				case DockingState.ControlBarRight:
					result = DockingStyle.Right;
					break;
				case DockingState.ControlBarTop:
					result = DockingStyle.Top;
					break;
				case DockingState.ControlBarBottom:
					result = DockingStyle.Bottom;
					break;
				case DockingState.ControlBarFloat:
					result = DockingStyle.Float;
					break;
			}

			return result;
		}
		
		/// <summary>
		/// Creates a new <see cref="System.Windows.Forms.Control"/> as the content of the window.
		/// </summary>
		/// <returns>The created Control.</returns>
		private Control CreateContentControl()
		{
			// Each call replaces Content, so the window keeps only the content control it created
			// last.
			this.Content = new Control();
			this.Content.Name = "Control";
			this.Content.Dock = DockStyle.Fill;
			this.Content.Visible = true;
			this.Content.Enter += new System.EventHandler(this.Content_Enter);
			this.Content.Leave += new System.EventHandler(this.Content_Leave);
	
			return this.Content;
		}
		
		private void Content_Enter(object sender, EventArgs e)
		{
			Control selectedControl = sender as Control;
			if (selectedControl != null)
			{
				BarKeeperPart.UpdateGuiElementsOnSelectedWindow(Name);
			}
		}

		private void Content_Leave(object sender, EventArgs e)
		{
			Control selectedControl = sender as Control;
			if (selectedControl != null)
			{
				// Leaving the content clears the selection in the shared GUI elements.
				BarKeeperPart.UpdateGuiElementsOnSelectedWindow(null);
			}
		}

		/// <summary>
		/// If the Window is a <see cref="DevExpress.XtraBars.Docking.DockPanel"/> [IsThisControlbarWindow], then the DockPanel is returned; otherwise the Form.
		/// </summary>
		/// <returns>The active ContainerControl.</returns>
		private ContainerControl GetBaseControl()
		{
			// The panel takes precedence whenever it exists; otherwise the MDI form is used, which
			// is null for a panel window.
			ContainerControl result = barKeeperMDIForm;
			if (barKeeperPanel != null)
			{
				result =  barKeeperPanel;
			}
			
			return result;
		}

		#endregion

		#region IWindow Members

		/// <summary>
		/// Gets or sets the name of the Window object.
		/// </summary>
		public string Name
		{
			get  
			{
				string result = "";
				ContainerControl containerControl = GetBaseControl();
				if (containerControl != null)
				{
					result = containerControl.Name;
				}

				return result; 
			}
			set  
			{
				ContainerControl containerControl = GetBaseControl();
				if (containerControl != null)
				{
					containerControl.Name = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the caption of the Window.
		/// </summary>
		public string Caption
		{
			get 
			{
				string result = "";
				ContainerControl containerControl = GetBaseControl();
				if (containerControl != null)
				{
					result = containerControl.Text;
				}
				return result; 
			}
			set 
			{
				ContainerControl containerControl = GetBaseControl();
				if (containerControl != null)
				{
					containerControl.Text = value;
				}
			}
		}

		/// <summary>
		/// Gets the <see cref="DockingState"/> of the window.
		/// </summary>
		public DockingState DockState
		{
			get { return dockState; }
		}

		/// <summary>
		/// Gets or sets the <see cref="System.Windows.Forms.Control"/> of the window.
		/// </summary>
		public Control Content
		{
			get { return content; }
			set { content = value; }
		}

		/// <summary>
		/// Gets the ImageIndex for the ControlBar's DockPanel which is shown in the floating cage.
		/// <remarks>-1 will be returned if <see cref="Window.WindowIcon"/> was not set.</remarks>
		/// </summary>
		public int WindowIconImageIndex
		{
			get 
			{
				if (windowIconImageIndexWasSet)
				{
					return this.windowIconImageIndex;
				}
				return -1;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="System.Drawing.Icon"/> of the window.
		/// </summary>
		/// <remarks>The <see cref="System.Drawing.Icon"/> of the <see cref="DevExpress.XtraBars.Docking.DockPanel"/> (float cage).</remarks>
		public Icon WindowIcon
		{
			get { return windowIcon; }
			set 
			{
				ContainerControl containerControl = GetBaseControl();
				if (containerControl != null)
				{
					if (containerControl as DockPanel != null)
					{
						AddDockIconToImageList(value);

						// The counter was incremented before the icon was added. If the counter is
						// kept in step with the image count, the index points at the icon just
						// added.
						barKeeperPanel.ImageIndex = BarKeeperPart.IconImageListCounter;
						windowIconImageIndex = BarKeeperPart.IconImageListCounter;
						windowIconImageIndexWasSet = true;
					}
					else
					{
						barKeeperMDIForm.Icon = value; 

						// The tab page exists only while the tabbed MDI manager has pages; with no
						// pages, only the form icon is set.
						if (BarKeeperPart.GlobalTabbedMdiManager.Pages.Count != 0)
						{
							BarKeeperPart.GlobalTabbedMdiManager.Pages[barKeeperMDIForm].Image = value.ToBitmap();
						}
					}
				}

				windowIcon = value;
			}
		}

		private static void AddDockIconToImageList(Icon dockIcon)
		{
			BarKeeperPart.IconImageListCounter++;
			BarKeeperPart.IconImageList.Images.Add(dockIcon);
		}

		public bool Visible
		{
			get
			{
				bool result = false;
				ContainerControl containerControl = GetBaseControl();
				if (containerControl != null)
				{
					result = containerControl.Visible;	
				}
				return result;
			}
			set 
			{
				ContainerControl containerControl = GetBaseControl();
				if (containerControl != null)
				{
					// A control bar whose menu item is disabled is not shown
					if (value)
					{
						// A control bar whose menu item is disabled stays hidden. MDI windows are
						// always shown.
						if (isThisControlbarWindow == false || controlbarMenuItemState == true)
						{
							containerControl.Show();
						}
						
						if (isThisControlbarWindow == true && controlbarMenuItemState == true)
						{
							barKeeperPanel.Visibility = DockVisibility.Visible;
						}
					}
					else
					{
						containerControl.Hide();
						
						if (isThisControlbarWindow == true)
						{
							barKeeperPanel.Visibility = DockVisibility.Hidden;
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="System.Drawing.Size"/> of the Window.
		/// </summary>
		public Size Size
		{
			get
			{
				Size result = new Size(0, 0);
				ContainerControl containerControl = GetBaseControl();
				if (containerControl != null)
				{
					result = containerControl.Size;
				}

				return result;	
			}
			set
			{
				ContainerControl containerControl = GetBaseControl();
				if (containerControl != null)
				{
					containerControl.Size = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="System.Drawing.Point"/> of the Window.
		/// </summary>
		public Point Position
		{
			get
			{
				Point result = new Point(0, 0);
				ContainerControl containerControl = GetBaseControl();
				if (containerControl != null)
				{
					result = containerControl.Location;
				}
				return result;
			}
			set
			{
				ContainerControl containerControl = GetBaseControl();
				if (containerControl != null)
				{
					containerControl.Location = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="System.Windows.Forms.FormWindowState"/> of the Window.
		/// </summary>
		public FormWindowState State
		{
			get 
			{
				ContainerControl containerControl = GetBaseControl();
				if (containerControl != null)
				{
					if (containerControl as System.Windows.Forms.Form != null)
					{
						// For panels, state is never refreshed, so the getter returns whatever
						// value the field last held.
						state = barKeeperMDIForm.WindowState;
					}
				}
				return state;
			}
			set
			{
				ContainerControl containerControl = GetBaseControl();
				if (containerControl != null)
				{
					if (containerControl as System.Windows.Forms.Form != null)
					{
						switch (value)
						{
							case FormWindowState.Maximized:
							{
								barKeeperMDIForm.WindowState = FormWindowState.Maximized;
								break;
							}
							case FormWindowState.Minimized:
							{
								barKeeperMDIForm.WindowState = FormWindowState.Minimized;
								break;
							}
							case FormWindowState.Normal:
							{
								barKeeperMDIForm.WindowState = FormWindowState.Normal;
								break;
							}

						}
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets if a window size has been changed.
		/// </summary>
		public bool WindowStateChanged
		{
			get { return windowStateChanged; }
			set 
			{
				windowStateChanged = value;
				// Every change reapplies the asterisk markers across all MDI windows.
				tabHeaderReferenz.ReflectChanges();
			}
		}

		/// <summary>
		/// Gets or sets if a <see cref="DevExpress.XtraBars.Docking.DockPanel"/> menu item visibility.
		/// </summary>
		public bool ControlbarMenuItemState
		{
			get { return ((this.isThisControlbarWindow == true) && (this.controlbarMenuItemState == true)); }
			set 
			{
				if (this.isThisControlbarWindow == true)
				{
					if (value)
					{
						this.controlbarMenuItemState = true;
						// The item is enabled before Visible is set, because the Visible setter
						// checks controlbarMenuItemState.
						this.controlbarsMenuItem.Enabled = true;
						this.Visible = true;
					}
					else
					{
						// The flag must be cleared before Visible is set to false, so that the
						// window cannot be shown again until the item is re-enabled.
						this.controlbarMenuItemState = false;
						this.Visible = false;
						this.controlbarsMenuItem.Enabled = false;
					}
				}
			}
		}

		/// <summary>
		/// Occurs when the window is activated.
		/// </summary>
		public event EventHandler Activate;

		/// <summary>
		/// Calls all delegates which are included in OnActivate.
		/// </summary>
		/// <param name="e">Arguments which are sent to the delegates</param>
		protected void OnActivate(EventArgs e)
		{
			if (Activate != null)
			{ 
				Activate(this, e);
			}
		}

		public void DoSomethingOnActivate()
		{
			OnActivate(EventArgs.Empty);
		}

		/// <summary>
		/// Occurs when the window is deactivated.
		/// </summary>
		public event EventHandler Deactivate;
		
		/// <summary>
		/// Calls all delegates which are included in OnDeactivate.
		/// </summary>
		/// <param name="e">Arguments which are sent to the delegates</param>

		protected void OnDeactivate(EventArgs e)
		{
			if (Deactivate != null)
			{ 
				Deactivate(this, e);
			}
		}

		public void DoSomethingOnDeactivate()
		{
			OnDeactivate(EventArgs.Empty);
		}

		public event EventHandler MdiWindowClosing;

		private void OnMdiWindowClosing(EventArgs eventArgs)
		{
			if (MdiWindowClosing != null)
			{
				MdiWindowClosing(this, eventArgs);
			}
		}

		public event EventHandler MdiWindowClosed;

		private void OnMdiWindowClosed(EventArgs e)
		{
			if(MdiWindowClosed != null)
			{
				MdiWindowClosed(this, e);
			}
		}

		public event EventHandler MdiWindowResize;

		private void OnMdiWindowResize(EventArgs e)
		{
			if (MdiWindowResize != null)
			{
				MdiWindowResize(this, e);
			}
		}
		
		/// <summary>
		/// Closes the Window.
		/// </summary>
		public void Close()
		{
			if (isThisControlbarWindow)
			{
				barKeeperPanel.Close();
			}
			else
			{
				barKeeperMDIForm.Close();
			}
		}

		/// <summary>
		/// Brings the specified window to the front of the z-order.
		/// </summary>
		public void BringToFront()
		{
			if (isThisControlbarWindow)
			{
				barKeeperPanel.Show();
			}
			else
			{
				barKeeperMDIForm.BringToFront();
			}
		}

		public void AutoHideControlbar()
		{
			if (isThisControlbarWindow)
			{
				// Floating panels are excluded from auto-hide, and any error DockManager raises
				// here is traced rather than passed on.
				if(barKeeperPanel.Visibility == DockVisibility.Visible && barKeeperPanel.Dock != DockingStyle.Float)
				{
					try
					{
						barKeeperPanel.Visibility = DockVisibility.AutoHide;
					}
					catch(Exception ex)
					{
						BarKeeperTraceMessage message = new BarKeeperTraceMessage("[" + ex.GetType().ToString() + Resources.TraceMessageException + " in Control Bar: " + this.Caption);
						message.Submit();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the selected <see cref="System.Object"/>. Set the value NULL to deselect.
		/// </summary>
		public object SelectedObject
		{
			get { return selectedObject; }
			set
			{
				// Only if a change has been taken place: set new object; fires event; clears previous selection if the array is not null.
				if (selectedObject != value)
				{
					this.selectedObject = value;

					FireSelectedObjectChanged();
					
					// A single object and an array are never selected at the same time; setting
					// one clears the other and fires its event too.
					if (this.selectedObjects != null) // Clears the array only if it is not previously empty.
					{
						this.selectedObjects = null;

						FireSelectedObjectsChanged();
					}
				}
			}
		}

		public event EventHandler SelectedObjectChanged;

		/// <summary>
		/// Fires the SelectedObjectChanged event.
		/// </summary>
		private void FireSelectedObjectChanged()
		{
			if (this.SelectedObjectChanged != null)
			{
				EventArgs arguments = new EventArgs();
				this.SelectedObjectChanged(this, arguments);
			}
		}

		/// <summary>
		/// Gets or sets an array of <see cref="System.Object"/>'s. Set the array to NULL to deselect.
		/// </summary>
		public object[] SelectedObjects
		{
			get { return this.selectedObjects; }
			set
			{
				if (this.selectedObjects != value) // Only if a change has been taken place: set new object; fires event
				{
					this.selectedObjects = value;

					this.FireSelectedObjectsChanged();
				}

				// This check runs even when the array did not change, so setting the same array
				// still clears any single selection.
				if (this.selectedObject != null)
				{
					this.selectedObject = null;

					this.FireSelectedObjectChanged();
				}
			}
		}

		public event EventHandler SelectedObjectsChanged;

		/// <summary>
		/// Fires the SelectedObjectsChanged event.
		/// </summary>
		private void FireSelectedObjectsChanged()
		{
			if (this.SelectedObjectsChanged != null)
			{
				EventArgs arguments = new EventArgs();
				this.SelectedObjectsChanged(this, arguments);
			}
		}

		#endregion
	}
}
