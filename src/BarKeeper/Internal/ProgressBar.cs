/*
 * Implements a status-bar progress bar on the two controls that the StatusBarItem base builds for
 * any item that is not a TextStrip. Minimum, Maximum and step size are stored on the repository
 * editor, while the current value is stored in the bar item's EditValue. The three text modes are
 * mapped onto the editor's ShowTitle and PercentView flags. Each value change runs BeginUpdate,
 * the assignment, EndUpdate and Refresh, so the bar redraws straight away.
 */
using BarKeeper.Interfaces.Statusbar;
using System;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
    #region progress bar implementation

    /// <summary>
    /// Class that represents a progress bar in the statusbar
    /// </summary>
    internal class ProgressBar : StatusBarItem, IProgressBar
    {
        /// <summary>
        /// The base constructor runs first and creates the repository editor and the bar edit item,
        /// so both exist before this body configures them.
        /// </summary>
        public ProgressBar(String name, int position, int width, ProgressBarTextMode textMode)
            : base(name, position, width)
        {
            this.TextMode = textMode;

            // EditValue starts as a boxed int, which Step depends on because it casts EditValue to
            // int. With a step of 0, Step leaves the value unchanged until StepSize is set.
            this.ProgressBarItem.EditValue = 0;
            this.RepositoryProgressBar.Step = 0;
        }

        #region IProgressBar Members

        /// <summary>
        /// Minimum of ProgressBar
        /// </summary>
        public int Minimum
        {
            get
            {
                return RepositoryProgressBar.Minimum;
            }
            set
            {
                RepositoryProgressBar.Minimum = value;
            }
        }

        /// <summary>
        /// Maximum of ProgressBar
        /// </summary>
        public int Maximum
        {
            get
            {
                return RepositoryProgressBar.Maximum;
            }
            set
            {
                RepositoryProgressBar.Maximum = value;
            }
        }

        /// <summary>
        /// Step Size of progress bar
        /// </summary>
        public int StepSize
        {
            get
            {
                return RepositoryProgressBar.Step;
            }
            set
            {
                RepositoryProgressBar.Step = value;
            }
        }

        /// <summary>
        /// Progress value of progress bar
        /// </summary>
        public int ProgressValue
        {
            get
            {
                // Convert.ToInt32 reads EditValue whatever numeric type it has been boxed as.
                return Convert.ToInt32(this.ProgressBarItem.EditValue);
            }
            set
            {
                this.ProgressBarItem.BeginUpdate();
                this.ProgressBarItem.EditValue = value;
                this.ProgressBarItem.EndUpdate();
                this.ProgressBarItem.Refresh();
            }
        }

        /// <summary>
        /// Text mode
        /// </summary>
        public ProgressBarTextMode TextMode
        {
            get
            {
                // The combination ShowTitle false with PercentView true matches none of the checks
                // below, so it reads back as NoText.
                ProgressBarTextMode pgtm = ProgressBarTextMode.NoText;

                if (RepositoryProgressBar.ShowTitle == true && RepositoryProgressBar.PercentView == false)
                {
                    pgtm = ProgressBarTextMode.ReplacingText;
                }

                if (RepositoryProgressBar.ShowTitle == false && RepositoryProgressBar.PercentView == false)
                {
                    pgtm = ProgressBarTextMode.NoText;
                }

                if (RepositoryProgressBar.ShowTitle == true && RepositoryProgressBar.PercentView == true)
                {
                    pgtm = ProgressBarTextMode.ReplacingWithPercentageText;
                }

                return pgtm;
            }
            set
            {
                ProgressBarTextMode pgtm = value;
                // A value outside the three named modes matches no case and leaves both flags as
                // they were.
                switch (pgtm)
                {
                    case ProgressBarTextMode.ReplacingText:
                        RepositoryProgressBar.ShowTitle = true;
                        RepositoryProgressBar.PercentView = false;
                        break;
                    case ProgressBarTextMode.NoText:
                        RepositoryProgressBar.ShowTitle = false;
                        RepositoryProgressBar.PercentView = false;
                        break;
                    case ProgressBarTextMode.ReplacingWithPercentageText:
                        RepositoryProgressBar.ShowTitle = true;
                        RepositoryProgressBar.PercentView = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Moves the bar by step size
        /// </summary>
        public void Step()
        {
            this.ProgressBarItem.BeginUpdate();
            // Adds the step to the current value: a value of 40 with a step of 10 becomes 50. The
            // cast only works while EditValue holds a boxed int, which is what the constructor,
            // Reset and the ProgressValue setter store.
            this.ProgressBarItem.EditValue = (int)this.ProgressBarItem.EditValue + RepositoryProgressBar.Step;
            this.ProgressBarItem.EndUpdate();
            this.ProgressBarItem.Refresh();
        }

        /// <summary>
        /// Resets the bar to zero (empty)
        /// </summary>
        public void Reset()
        {
            // Writes 0 whatever Minimum is. For example, with Minimum set to 10 the value after
            // Reset is 0.
            this.ProgressBarItem.BeginUpdate();
            this.ProgressBarItem.EditValue = 0;
            this.ProgressBarItem.EndUpdate();
            this.ProgressBarItem.Refresh();
        }

        #endregion

    }

    #endregion
}
