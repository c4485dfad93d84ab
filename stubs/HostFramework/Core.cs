// Stand-in for the host application's core services (torneTec.SystemDesk.Core and its
// Enumerations and Special namespaces): environment, help, command line, application state and
// user transactions. Help pages are written to the message log, since the help viewer is not here.
using System;
using System.IO;
using System.Linq;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Core
{
    public enum DialogFormat { None, OK, YesNo, MessageBox, Exception }

    public enum DialogResultCode { None, OK, Yes, No, Cancel }

    public static class EnvironmentManager
    {
        /// <summary>Environment variable that points the user data folder elsewhere, for tests.</summary>
        private const string UserDataVariable = "BARKEEPER_USER_DATA";

        public static string ApplicationName
        {
            get { return "BarKeeper"; }
        }

        /// <summary>The folder above the output folder 'bin' that holds the program.</summary>
        public static string ApplicationRoot
        {
            get { return Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar)); }
        }

        /// <summary>The folder for the user's files, created when missing.</summary>
        public static string ApplicationUserData
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(UserDataVariable);
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ApplicationName);
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string ApplicationVersion
        {
            get { return typeof(EnvironmentManager).Assembly.GetName().Version.ToString(); }
        }
    }

    public interface IHelpContext
    {
        void Show();
    }

    public static class HelpManager
    {
        private class HelpContext : IHelpContext
        {
            private readonly string topic;

            public HelpContext(string topic)
            {
                this.topic = topic;
            }

            public void Show()
            {
                ShowPage(topic);
            }
        }

        public static void ShowSearchPage()
        {
            ShowPage("search page");
        }

        public static IHelpContext CreateHelpContext(int mainModuleNumber, int subModuleNumber, int helpCode)
        {
            return new HelpContext(mainModuleNumber + "-" + subModuleNumber + "-" + helpCode);
        }

        private static void ShowPage(string topic)
        {
            InfoMessage message = new InfoMessage("Help: " + topic);
            message.ModuleName = "Help";
            message.Submit();
        }
    }

    public static class CommandLineManager
    {
        /// <summary>True when the program was started with -Embedding.</summary>
        public static bool Embedding
        {
            get { return Environment.GetCommandLineArgs().Any(a => string.Equals(a, "-Embedding", StringComparison.OrdinalIgnoreCase)); }
        }
    }

    public class ApplicationStateManager
    {
        private static readonly ApplicationStateManager instance = new ApplicationStateManager();

        public static ApplicationStateManager GetInstance()
        {
            return instance;
        }

        /// <summary>Asks the other components whether the application may stop; none is here to veto.</summary>
        public RawMessage RequestApplicationStopping()
        {
            return null;
        }
    }

    public static class UserTransactionManager
    {
        private class UserTransaction : IDisposable
        {
            public void Dispose()
            {
            }
        }

        public static IDisposable CreateTransaction(UserTransactionType type)
        {
            return new UserTransaction();
        }

        public static IDisposable CreateTransaction(string name, UserTransactionType type)
        {
            return new UserTransaction();
        }
    }
}

namespace torneTec.SystemDesk.Core.Enumerations
{
    public enum UserTransactionType { Command }

    public enum LinkType { ShowDetailsAboutFile }
}

namespace torneTec.SystemDesk.Core.Special
{
    public static class UnhandledExceptionFilter
    {
        /// <summary>True while the host handles an unhandled exception.</summary>
        public static bool Activated { get; set; }
    }
}
