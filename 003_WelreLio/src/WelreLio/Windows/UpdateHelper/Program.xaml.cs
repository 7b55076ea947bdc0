/*
 * Action Done only sends the pipe's "done" signal and exits with no window. Install, Restart or an
 * attached debugger opens MainWindow, and any other action exits without doing anything.
 */
using System;
using System.Diagnostics;
using System.Windows;

namespace WelreLio.Windows.UpdateHelper
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
        }

        [STAThread]
        static void Main(string[] args)
        {
            var arguments = CommandLineArguments.Parse(args);
            if (arguments.Action == "Done")
            {
                DeploymentIpc.NotifyHelperDone();
            }

            else if (arguments.Action == "Install" || 
                     arguments.Action == "Restart" || 
                     Debugger.IsAttached)
            {
                var app = new App();
                app.Run(new MainWindow());
            }
        }
    }
}
