/*
 * Declares the status bar items, each kept by name with a position, a width and visibility: text
 * strips with color, an enabled state and a double-click event, and progress bars with a range, a
 * step size and a text mode. IStatusBarItems is a dictionary keyed by name, whose CreateOrGet
 * methods take the item's layout values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace BarKeeper.Interfaces.Statusbar
{
    public enum ProgressBarTextMode
    {
        NoText,
        ReplacingText,
        ReplacingWithPercentageText
    }

    public interface IStatusBarItem
    {
        string Name { get; set; }
        int Position { get; set; }
        int Width { get; set; }
        bool Visible { get; set; }
    }

    public interface ITextStrip : IStatusBarItem
    {
        string Text { get; set; }
        bool Enabled { get; set; }
        Color ForeColor { get; set; }
        event EventHandler ItemDoubleClick;
    }

    public interface IProgressBar : IStatusBarItem
    {
        int Minimum { get; set; }
        int Maximum { get; set; }
        int StepSize { get; set; }
        int ProgressValue { get; set; }
        /// <summary>
        /// TextMode takes one of the three ProgressBarTextMode values declared above.
        /// </summary>
        ProgressBarTextMode TextMode { get; set; }
        void Step();
        void Reset();
    }

    public interface IStatusBarItems : IDictionary<string, IStatusBarItem>
    {
        ITextStrip CreateOrGetTextStrip(string Name, int Position, int Width);
        IProgressBar CreateOrGetProgressBar(string Name, int Position, int Width, ProgressBarTextMode TextMode);
    }
}
