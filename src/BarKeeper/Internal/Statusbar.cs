/*
 * Presents the application's status bar. It owns a StatusBarItems collection created in the
 * constructor. Text is forwarded to DynamicStatusBarStrip and Visible to ApplicationStatusBar,
 * both held by BarKeeperPart. VisibleChanged is raised only when OnVisibleChanged is called; the
 * Visible setter does not raise it.
 */
using BarKeeper.Interfaces.Statusbar;
using System;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
    /// <summary>
    /// Class that implements IStatusbar
    /// </summary>
    internal class Statusbar : IStatusbar
    {
        StatusBarItems accessStatusBarItems;
        internal StatusBarItems AccessStatusBarItems
        {
            get
            {
                return accessStatusBarItems;
            }
        }

        public Statusbar()
        {
            accessStatusBarItems = new StatusBarItems();        
        }

        #region IStatusbar Members

        public IStatusBarItems StatusBarItems
        {
            get 
            {
                return AccessStatusBarItems;
            }
        }

        public string Text
        {
            get
            {
                return BarKeeperPart.DynamicStatusBarStrip.Caption;
            }
            set
            {
                // A null text is ignored and the caption is left unchanged; an empty string clears
                // it.
                if (value != null)
                {
                    BarKeeperPart.DynamicStatusBarStrip.BeginUpdate();
                    BarKeeperPart.DynamicStatusBarStrip.Caption = value;
                    BarKeeperPart.DynamicStatusBarStrip.EndUpdate();
                    BarKeeperPart.DynamicStatusBarStrip.Refresh();
                }
            }
        }



        public bool Visible
        {
            get
            {
                return BarKeeperPart.ApplicationStatusBar.Visible;
            }
            set
            {
                BarKeeperPart.ApplicationStatusBar.Visible = value;
            }
        }

        public event EventHandler VisibleChanged;

        public void OnVisibleChanged(EventArgs e)
        {
            // Copying the delegate to a local first means an unsubscribe between the null check
            // and the call cannot leave a null to invoke.
            EventHandler handler = VisibleChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion
    }
}
