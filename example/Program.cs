using System;
using HostStandIn;
using Jalvador.PlugIns.BinaryFileSupport;
using Jalvador.SharedLibrary;

namespace Example
{
    /// <summary>
    /// Does the host's part: loads the plug-in into the host stand-in and opens the project folder given as the
    /// first argument.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            var app = new HostApplication();
            var mainWindow = new MainWindow(app);
            MPSingletons.App = app;
            MPSingletons.MainWindow = mainWindow;

            var info = new BinaryFileSupportPlugInInfo();
            Console.WriteLine(info.FriendlyName);
            Console.WriteLine(info.Description);
            var plugIn = info.PlugIn;
            plugIn.Register();

            mainWindow.OpenProject(args[0]);
            app.Run(mainWindow);
            plugIn.Unregister();
        }
    }
}
