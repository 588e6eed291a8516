/*
 * Keeps the startup arguments in a static field so the main window can read them. AppStartup must
 * run before CommandLineArguments is read, or the property returns null.
 */
using System.Windows;
using SharpSevenZip;

namespace Decompress
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private static string[] _commandLineArguments;

        public static string[] CommandLineArguments
        {
            get
            {
                return _commandLineArguments;
            }
        }

        private void AppStartup(object sender, StartupEventArgs e)
        {
            _commandLineArguments = e.Args;
        }
    }
}
