using System;
using torneTec.SystemDesk.Components;

namespace Host
{
    /// <summary>
    /// Does the host application's part and no more: creates the BarKeeper component, takes it
    /// through its start-up and runs the main window until it is closed.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            BarKeeperComponent component = new BarKeeperComponent();
            component.InitializeComponents();
            component.PrepareToStart();
            component.StartupCompleted();
            component.PpRunnableAdmin.RunnableAdmin.Run();
        }
    }
}
