using System.Windows;

namespace NGStagingFlashDrive
{
    public partial class App : Application
    {
        /// <summary>
        /// Each .stgcfg named on the command line opens in a tab of its own.
        /// </summary>
        private void App_Startup(object sender, StartupEventArgs e)
        {
            MainWindow main_window = new MainWindow(e.Args);
            main_window.Show();
        }
    }
}
