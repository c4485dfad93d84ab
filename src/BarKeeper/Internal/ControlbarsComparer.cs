using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevExpress.XtraBars;


namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
  // Comparer for sorting controlbar items by alphanumeric caption
  internal class ControlbarsComparer : IComparer<BarButtonItem>
  {
    /// <summary>
    /// Orders items by Caption only, so buttons with equal captions compare as 0.
    /// </summary>
    public int Compare(BarButtonItem x, BarButtonItem y)
    {
      // string.Compare is culture-sensitive here, and a null Caption sorts before any non-null
      // caption.
      return string.Compare(x.Caption, y.Caption);
    }
  }
}
