using System;
using System.Windows.Forms;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components
{
	/// <summary>
	/// The MainForm class represents the raw interface of the <see cref="BarKeeperPart"/> (the base for an overlay component). 
	/// </summary>
	public class MainForm : Form
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Constructs a new instance of this class.
		/// </summary>
		public MainForm()
		{
			InitializeComponent();
			// The title comes from the application's environment settings rather than from the
			// designer.
			this.ShowInTaskbar = true;
			this.Text = EnvironmentManager.ApplicationName;
		}

		/// <summary>
		/// This function maps Keys.F1 on the HelpManager.ShowSearchPage() function.
		/// (without additional view settings e.g. Index)
		/// </summary>
		/// <param name="sender">The <see cref="MainForm"/> (who calls this method).</param>
		/// <param name="e">For further settings see <see cref="KeyEventArgs"/>.</param>
		private void MainForm_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview lets the form see keys before its children do, so F1 is ignored here
			// while a dock panel or a child form has focus.
			if (this.ActiveControl is DevExpress.XtraBars.Docking.DockPanel)
			{
				//prevent help call on active docking panels [floating or with focus]
				return;
			}

			if (this.ActiveControl is Form)
			{
				//prevent key events for name dialog [or docked forms]
				return;
			}

			if (e.KeyCode == Keys.F1)
			{
				HelpManager.ShowSearchPage();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.SuspendLayout();
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(801, 431);
			this.DoubleBuffered = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.KeyPreview = true;
			this.Name = "MainForm";
			this.WindowState = FormWindowState.Minimized;
			this.KeyDown += new KeyEventHandler(this.MainForm_KeyDown);
			this.ResumeLayout(false);
		}
	}
}
