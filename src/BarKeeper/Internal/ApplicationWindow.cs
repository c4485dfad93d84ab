using System.Windows.Forms;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Components.BarKeeper.Messages;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
    /// <summary>
    /// Implementation of the data model IApplicationWindow.
    /// </summary>
    internal class ApplicationWindow : IApplicationWindow
    {
        #region Data Members

        /// <summary>
        /// Net count of outstanding WaitCursor requests; the Cursor setter clamps it so it never
        /// stays below zero.
        /// </summary>
        private int cursorAllocation;

        #endregion

        #region IApplicationWindow Members

        /// <summary>
        /// Gets or sets if the main form of command bar is visible or not.
        /// </summary>
        public bool Visible
        {
            get
            {
                return BarKeeperPart.ApplicationMainForm.Visible;
            }
            set
            {
                BarKeeperPart.ApplicationMainForm.Visible = value;
            }
        }

        /// <summary>
        /// Gets or set the window state of the application main form
        /// </summary>
        public FormWindowState WindowState
        {
            get
            {
                return BarKeeperPart.ApplicationMainForm.WindowState;
            }
            set
            {
                BarKeeperPart.ApplicationMainForm.WindowState = value;
            }
        }

        /// <summary>
        /// Gets or set the application cursor
        /// </summary>
        public Cursor Cursor
        {
            get
            {
                return BarKeeperPart.ApplicationMainForm.Cursor;
            }
            set
            {
                // Every WaitCursor request bumps the count and shows the wait cursor, so nested
                // busy sections each need their own release.
                if (value == Cursors.WaitCursor)
                {
                    ++cursorAllocation;
                    BarKeeperPart.ApplicationMainForm.Cursor = Cursors.WaitCursor;
                }

                // Default is the release of one earlier WaitCursor request; any other cursor value
                // leaves the count unchanged.
                if (value == Cursors.Default)
                {
                    --cursorAllocation;
                }

                // The cursor drops back to Default only when every request has been released.
                // After two WaitCursor sets and one Default set the count is 1 and the wait cursor
                // stays. An extra Default set with the count at 0 is clamped back to 0, and any
                // cursor other than WaitCursor resets the form to Default while nothing is
                // outstanding.
                if (cursorAllocation <= 0)
                {
                    cursorAllocation = 0;
                    BarKeeperPart.ApplicationMainForm.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Gets or sets the main form caption.
        /// </summary>
        public string Caption
        {
            get
            {
                return BarKeeperPart.ApplicationMainForm.Text;
            }
            set
            {
                BarKeeperPart.ApplicationMainForm.Text = value;
            }
        }

        /// <summary>
        /// Activates and displays the application main form in front of all other external windows.
        /// </summary>
        public void BringToFront()
        {
            BarKeeperPart.ApplicationMainForm.BringToFront();
        }

        #endregion

        /// <summary>
        /// Gets the application main window.
        /// </summary>
        public Form ApplicationMainWindow
        {
            get { return BarKeeperPart.ApplicationMainForm; }
        }

        /// <summary>
        /// Gets the closed by automation indicator.
        /// </summary>
        public bool ClosedByAutomation
        {
            get { return BarKeeperPart.ClosedByAutomation; }
        }

        /// <summary>
        /// Resets the dock panels to default setting.
        /// </summary>
        public void ResetToDefaultByAutomation()
        {
            // The stored item count is set to 0 and saved before the reset message is submitted,
            // so the persisted value is already 0 when the message is sent.
            Properties.Settings.Default.PreviousAmountOfItems = 0;
            Properties.Settings.Default.Save();
            ResetLayoutInfoMessage resetMessage = new ResetLayoutInfoMessage();
            resetMessage.Submit();
        }
    }
}
