/*
 * Wraps a DSCSecureInit2 session to validate a license at startup and re-check it periodically,
 * reporting failures through ErrorMessage. Layout must run first: it passes the license name, type
 * and file path to the session, reads DS5901 after each stage and treats nonzero as failure, and
 * only then creates the check timer. LayoutFileAvailable and MaxWidth start and stop that timer.
 * Each tick runs MinWidth, which records the result in isLicenseValid and, on failure, asks the
 * user whether to retry or stop the owning BarKeeperPart. Size releases all LMCouple licenses and
 * drops the session and timer.
 */
using System;
using System.Windows.Forms;
using torneTec.Common.DSSecureInit;
using torneTec.SystemDesk.Components.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;
using torneTec.SystemDesk.LMCouple;
#pragma warning disable 1591
namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
  /// <summary>
  /// Implementation class for license manager functionality.
  /// </summary>
  internal class Mopped
  {
    private DSCSecureInit2 secureInit;
    private IWin32Window parentWindow;
    private Timer licenseCheckTimer;
    private BarKeeperPart barKeeperPart;

    private String licenseName = LMCouple.BaseLicense;
    private String licenseType = LicenseType.Private.ToString();
    private String licenseFilePath = EnvironmentManager.LicenseFilePath;

    /// <summary>
    /// Starts true, so GetActualLicenseState reports valid until the first timer tick has run a
    /// check.
    /// </summary>
    private Boolean isLicenseValid = true;
    /// <summary>
    /// Cleared only when the user declines to retry a blocked license; nothing in this class reads
    /// it.
    /// </summary>
    public Boolean StartupPermanentLicRequest = true;

    public Mopped(BarKeeperPart barKeeperPartReferenz)
    {
      barKeeperPart = barKeeperPartReferenz;
    }

    /// <summary>
    /// Returns the parent window (<see cref="IWin32Window"/>) as the parent for any messages and dialogs.
    /// </summary>
    public IWin32Window ParentWindow
    {
      get { return parentWindow; }
      set { parentWindow = value; }
    }

    internal Boolean Layout(IWin32Window givenParentWindow)
    {
      try
      {
        parentWindow = givenParentWindow;
        secureInit = new DSCSecureInit2();
        secureInit.DS4656(licenseName, licenseType);
        secureInit.DS7631();
        UInt32 initResult = secureInit.DS5901();
        // A nonzero status ends setup. Code 200 gets a fixed internal-error text, and any other
        // code shows the session's own text through ShowLicenseError.
        if (initResult != 0)
        {
          if (initResult == 200)
          {
            ErrorMessage errorMessage = new ErrorMessage(DialogFormat.Ok, Resources.MoppedInternalInitError);
            errorMessage.ModuleName = EnvironmentManager.ApplicationName;
            // In embedding mode the message is only submitted, not displayed as a topmost dialog.
            if (!CommandLineManager.Embedding)
            {
              errorMessage.Submit().TopMost().Display();
            }
            else
            {
              errorMessage.Submit();
            }

            return false;
          }

          return ShowLicenseError();
        }

        secureInit.DS8813(licenseFilePath);
        UInt32 fileResult = secureInit.DS5901();
        if (fileResult != 0)
        {
          String errorText = secureInit.DS0133();
          RawMessage rawMessage = new ErrorMessage(DialogFormat.OkInformation, errorText);
          rawMessage.ModuleName = EnvironmentManager.ApplicationName;
          rawMessage.Submit();
          return false;
        }

        // The timer is created here but not started; LayoutFileAvailable starts it. Interval is in
        // milliseconds, so 180000 means a check every three minutes.
        licenseCheckTimer = new Timer();
        licenseCheckTimer.Interval = 180000;
        licenseCheckTimer.Tick += new EventHandler(MinWidth);
        return true;
      }
      catch(Exception exception)
      {
        if (exception != null)
        {
          ErrorMessage errorMessage = new ErrorMessage(DialogFormat.Ok, Resources.MoppedUnexpectedError + "\r\n\r\n" + exception.ToString());
          errorMessage.Submit().TopMost().Display();
        }

        return false;
      }
    }

    /// <summary>
    /// Always returns false, so callers can return its result directly as a failed outcome.
    /// </summary>
    private Boolean ShowLicenseError()
    {
      String errorText = secureInit.DS0133();
      ErrorMessage errorMessage = new ErrorMessage(DialogFormat.Ok, errorText);
      errorMessage.ModuleName = EnvironmentManager.ApplicationName;
      errorMessage.Submit();
      return false;
    }

    /// <summary>
    /// Returns false if Layout has not reached the timer setup or Size has cleared the timer.
    /// </summary>
    public Boolean LayoutFileAvailable()
    {
      if (licenseCheckTimer != null)
      {
        licenseCheckTimer.Start();
        return true;
      }

      return false;
    }

    public Boolean MaxWidth()
    {
      if (licenseCheckTimer != null)
      {
        licenseCheckTimer.Stop();
        return true;
      }

      return false;
    }

    /// <summary>
    /// Runs on each timer tick, and is also called directly with null and EventArgs.Empty for an
    /// immediate re-check.
    /// </summary>
    public void MinWidth(Object o, EventArgs e)
    {
      if (CheckLicense())
      {
        isLicenseValid = true;
      }
      else
      {
        isLicenseValid = false;
        HandleBlockedLicense();
      }
    }

    private Boolean CheckLicense()
    {
      try
      {
        secureInit.DS9835();
        UInt32 checkResult = secureInit.DS5901();
        if (checkResult != 0)
        {
          ShowLicenseError();
          return false;
        }

        return true;
      }
      catch (Exception)
      {
        // Any exception from the session stops checking. Outside embedding the part is stopped and
        // true is returned, so MinWidth keeps the license marked valid and skips the
        // blocked-license prompt. When embedded, it throws instead.
        MaxWidth();
        ErrorMessage errorMessage = new ErrorMessage(DialogFormat.Ok, Resources.MoppedServiceStoppedInfo);
        errorMessage.ModuleName = EnvironmentManager.ApplicationName;
        if (!CommandLineManager.Embedding)
        {
          errorMessage.Submit().TopMost().Display();
        }
        else
        {
          errorMessage.Submit();
          throw new InvalidOperationException(Resources.MoppedServiceStoppedInfo);
        }

        barKeeperPart.IsStoppedByInvalidLicense = true;
        barKeeperPart.Stop();
        return true;
      }
    }

    private void HandleBlockedLicense()
    {
      MaxWidth();
      DialogResultCode dialogResultCode = DialogResultCode.Abort;
      ErrorMessage errorMessage = new ErrorMessage(DialogFormat.AbortRetryIgnore, Resources.MoppedBlockedTryAgain);
      errorMessage.ModuleName = EnvironmentManager.ApplicationName;
      // Embedded callers get an exception instead of a prompt, and the timer stays stopped.
      if (!CommandLineManager.Embedding)
      {
        dialogResultCode = errorMessage.Submit().SetDefaultButton(DialogResultCode.Abort).TopMost().SetAsContext().Display().DialogResult;
      }
      else
      {
        throw new InvalidOperationException(Resources.MoppedFailure);
      }

      MessageForwarder.RemoveContext();
      // Abort means try again: MinWidth re-checks at once, which can show this prompt again before
      // the timer restarts. Retry or Ignore stop the part and clear StartupPermanentLicRequest.
      if (dialogResultCode == DialogResultCode.Abort)
      {
        MinWidth(null, EventArgs.Empty);
        LayoutFileAvailable();
      }
      else
      {
        barKeeperPart.IsStoppedByInvalidLicense = true;
        barKeeperPart.Stop();
        StartupPermanentLicRequest = false;
      }
    }

    public Boolean GetActualLicenseState()
    {
      return isLicenseValid;
    }

    /// <summary>
    /// After this, LayoutFileAvailable and MaxWidth return false until Layout runs again.
    /// </summary>
    internal void Size()
    {
      LMCouple.ReleaseAllLicenses();
      if (secureInit != null)
      {
        secureInit = null;
      }

      if (licenseCheckTimer != null)
      {
        licenseCheckTimer = null;
      }
    }
  }
}
#pragma warning restore 1591
