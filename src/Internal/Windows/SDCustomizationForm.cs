using System;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Customization;
using DevExpress.XtraEditors;

namespace torneTec.SystemDesk.Components.Internal.Windows
{
  internal class SDCustomizationForm : CustomizationForm
  {
    private SimpleButton helpButton;

    private SimpleButton resetButton;

    public SDCustomizationForm(CustomizationControl lmanager, DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel)
      : base(lmanager, lookAndFeel)
    {
    }
    public override void Init(BarManager barManager)
    {
      // The help button and help handlers are added before base.Init runs.
      this.InitializeComponent();

      base.Init(barManager);

      //set the look and feel for both dialog windows (the main and the subdialog window
      this.LookAndFeel.SetWindowsXPStyle();

      // only enable the reset button when not the main toolbar options are selected.
      this.resetButton = this.localizationManager.btResetBar;
      // Index 0 of the toolbar list is treated as the main toolbar, which cannot be reset. The
      // state is set once here and then kept current by the selection handler.
      this.resetButton.Enabled = !(this.LManager.toolBarsList.SelectedIndex == 0);
      this.LManager.toolBarsList.SelectedValueChanged += new EventHandler(SetEnabledPropertyOfResetButton);

      //width adjustment for close button
      this.localizationManager.btClose.Width = 75;

      //placement of the close button on the option dialog
      System.Drawing.Point btnCloseLocation = new System.Drawing.Point(286, 288);
      // At x 286 with width 75, the close button ends at 361. That leaves 12 pixels to the
      // 373-pixel client edge, the same margin the help button keeps on the left; both buttons sit
      // at y 288.
      this.localizationManager.btClose.Location = btnCloseLocation;

    }

    /// <summary>
    /// This method will set the reset button enabled / disabled.
    /// The reset function is only disabled when the main toolbar is highlighted.
    /// </summary>
    /// <param name="sender">The invoker of the change selection event.</param>
    /// <param name="e">The event arguments of the selection changed event.</param>
    private void SetEnabledPropertyOfResetButton(object sender, EventArgs e)
    {
      if (this.LManager.toolBarsList.SelectedIndex == 0)
      {
        this.resetButton.Enabled = false;
      }
      else
      {
        this.resetButton.Enabled = true;
      }
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// The help button's child index is set to 0 last, which brings it in front of the localization
    /// control.
    /// </summary>
    private void InitializeComponent()
    {
      this.helpButton = new DevExpress.XtraEditors.SimpleButton();
      this.SuspendLayout();
      this.localizationManager.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.LocalizationManagerHelpRequested);
      this.helpButton.Location = new System.Drawing.Point(12, 288);
      this.helpButton.Name = "helpButton";
      this.helpButton.Size = new System.Drawing.Size(75, 24);
      this.helpButton.TabIndex = 2;
      this.helpButton.Text = "Help";
      this.helpButton.Click += new EventHandler(this.HelpButtonClick);
      this.ClientSize = new System.Drawing.Size(373, 322);
      this.Controls.Add(this.helpButton);
      this.Name = "SDCustomizationForm";
      this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SdCustomizationFormHelpRequested);
      this.Controls.SetChildIndex(this.localizationManager, 0);
      this.Controls.SetChildIndex(this.helpButton, 0);
      this.ResumeLayout(false);
    }

    #endregion

    /// <summary>
    /// The help button, F1 on the form and F1 inside the localization control all end here. When no
    /// help context is returned, nothing is shown.
    /// </summary>
    private void Help()
    {
      torneTec.SystemDesk.Core.IHelpContext helpContext = torneTec.SystemDesk.Core.HelpManager.CreateHelpContext(91,100,100);
      if (helpContext != null)
      {
        helpContext.Show();
      }
    }

    private void HelpButtonClick(object sender, EventArgs e)
    {
      this.Help();
    }

    private void SdCustomizationFormHelpRequested(object sender, HelpEventArgs hlpevent)
    {
      this.Help();
    }

    private void LocalizationManagerHelpRequested(object sender, HelpEventArgs hlpevent)
    {
      this.Help();
    }
  } 
}
