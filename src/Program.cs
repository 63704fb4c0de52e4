using System;
using System.IO;
using System.Windows.Forms;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace HTTPWebCallApplication
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The error messages send the user to this log, beside the import results in Form1.LogFolder.
            PatternLayout layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline");
            layout.ActivateOptions();
            FileAppender appender = new FileAppender();
            appender.File = Path.Combine(Directory.GetParent(Application.UserAppDataPath).ToString(), "SPT.log");
            appender.AppendToFile = true;
            appender.Layout = layout;
            appender.ActivateOptions();
            BasicConfigurator.Configure(appender);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
