using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraTab;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
	/// <summary>
	/// Provides a class to control features of the tab headers (tab header color, alignment, etc.)
	/// </summary>
	internal class TabHeader : ITabHeader
	{
		private WindowsDictionary windowsCollection;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="windowsCollection">Window collection reference.</param>
		public TabHeader(WindowsDictionary windowsCollection)
		{
			this.windowsCollection = windowsCollection;
		}

		#region ITabHeader Members

		/// <summary>
		/// Gets or sets if header will be filled automatically.
		/// </summary>
		public bool AutoFill
		{
			get
			{
				bool result = false;

				// Only DefaultBoolean.True reads as true, so both False and Default report false
				// here.
				if (BarKeeperPart.GlobalTabbedMdiManager.HeaderAutoFill == DefaultBoolean.True)
				{
					result = true;
				}

				return result;
			}
			set 
			{
				if (value)
				{
					BarKeeperPart.GlobalTabbedMdiManager.HeaderAutoFill = DefaultBoolean.True;
				}
				else
				{
					BarKeeperPart.GlobalTabbedMdiManager.HeaderAutoFill = DefaultBoolean.False;
				}
				
			}
		}

		/// <summary>
		/// Sets the <see cref="TabAlignment"/> of tab page headers.
		/// </summary>
		public TabAlignment Alignment
		{
			get 
			{
				TabAlignment result = TabAlignment.Bottom;
				// Bottom is also the fallback when the header location matches none of the four
				// sides.
				if (BarKeeperPart.GlobalTabbedMdiManager.HeaderLocation == TabHeaderLocation.Bottom)
					result = TabAlignment.Bottom;
				if (BarKeeperPart.GlobalTabbedMdiManager.HeaderLocation == TabHeaderLocation.Left)
					result = TabAlignment.Left;
				if (BarKeeperPart.GlobalTabbedMdiManager.HeaderLocation == TabHeaderLocation.Right)
					result = TabAlignment.Right;
				if (BarKeeperPart.GlobalTabbedMdiManager.HeaderLocation == TabHeaderLocation.Top)
					result = TabAlignment.Top;

				return result;
			}
			set 
			{
				// Alignment values other than the four handled sides leave the header location
				// unchanged.
				switch (value)
				{
					case TabAlignment.Bottom:	
						{
							BarKeeperPart.GlobalTabbedMdiManager.HeaderLocation = TabHeaderLocation.Bottom;
							break;
						}
					case TabAlignment.Top:	
						{
							BarKeeperPart.GlobalTabbedMdiManager.HeaderLocation = TabHeaderLocation.Top;
							break;
						}
					case TabAlignment.Left:	
						{
							BarKeeperPart.GlobalTabbedMdiManager.HeaderLocation = TabHeaderLocation.Left;
							break;
						}
					case TabAlignment.Right:	
						{
							BarKeeperPart.GlobalTabbedMdiManager.HeaderLocation = TabHeaderLocation.Right;
							break;
						}
				}
			}
		}

		/// <summary>
		/// Tabs show only while the tabbed MDI manager has an MDI parent, so this property reports
		/// that link.
		/// </summary>
		public bool Visible
		{
			get
			{
				bool result = false;
				if (BarKeeperPart.GlobalTabbedMdiManager.MdiParent != null)
				{
					result = true;
				}

				return result;
			}
			set 
			{
				// Every MDI window is restored to Normal before the manager is attached or
				// detached, so no maximized child is caught during the switch.
				foreach(Window window in windowsCollection.Values)
				{
					// Set all MDI windows to normal state
					if (window.DockState == DockingState.MdiWindow)
					{
						window.State = FormWindowState.Normal;
					}
				}

				// Assigning null detaches the tabbed manager from the main form, and the MDI
				// children fall back to plain child windows.
				BarKeeperPart.GlobalTabbedMdiManager.MdiParent = (value) ? BarKeeperPart.ApplicationMainForm : null;
			}
		}

		#endregion

		/// <summary>
		/// Method to notice user changes into tab header of maximized MDI Windows like text change in Excel.
		/// </summary>
		public void ReflectChanges()
		{
			string oldCaption;

			// Only MDI windows get the marker; control bars are skipped.
			foreach(Window window in windowsCollection.Values)
			{
				if (window.DockState == DockingState.MdiWindow)
				{
					if (window.WindowStateChanged == true)
					{
						// set for state changed document *
						if (window.Caption.Contains("*") == false)
						{
							window.Caption = window.Caption + "*";
						}
					}
					else
					{
						// set for unchanged document *
						oldCaption = window.Caption;
						// This strips every asterisk in the caption, including any that were part
						// of the real title.
						window.Caption = oldCaption.Replace("*", "");
					}
				}
			}
		}
	}
}
