/*
 * Turns clicks on the staging menu into five parameterless events (save, save to flash drive, add
 * rule, drop rule and print) for the hosting view to act on; the menu itself touches no package
 * state.
 */
using System.Windows;
using System.Windows.Controls;

namespace NGStagingFlashDriveView
{
    public partial class MainMenu : UserControl
    {
        #region public Delegates and Events

        /// <summary>
        /// Each click handler invokes its event without a null check, as SFDButtonBar does, so the
        /// master view subscribes to all of them.
        /// </summary>
        public delegate void SaveSTAGINGFileDelegate();
        /// <summary>
        /// These events carry no arguments, so a handler reads the package and the selected rule
        /// from its own view state.
        /// </summary>
        public event SaveSTAGINGFileDelegate SaveSTAGINGFile;

        public delegate void SaveSTAGINGFiletoFlashDriveDelegate();
        public event SaveSTAGINGFiletoFlashDriveDelegate SaveSTAGINGtoFlashDriveFile;

        public delegate void AddRuleDelegate();
        public event AddRuleDelegate AddRule;

        public delegate void DropRuleDelegate();
        public event DropRuleDelegate DropRule;

        public delegate void PrintSTAGDelegate();
        public event PrintSTAGDelegate PrintSTAGING;

        #endregion

        public MainMenu()
        {
            InitializeComponent();
        }

        #region Event handlers

        private void mnuSave_Click(object sender, RoutedEventArgs e)
        {
            SaveSTAGINGFile();
        }

        private void mnuSaveToFlashDrive_Click(object sender, RoutedEventArgs e)
        {
            SaveSTAGINGtoFlashDriveFile();
        }

        private void mnuAddRule_Click(object sender, RoutedEventArgs e)
        {
            AddRule();
        }

        private void mnuDropRule_Click(object sender, RoutedEventArgs e)
        {
            // SFDPanel.UpdateDropRule disables mnuDropRule while the package holds a single rule,
            // and a disabled menu item raises no Click, so this fires only when at least two rules
            // exist.
            DropRule();
        }

        private void mnuPrint_Click(object sender, RoutedEventArgs e)
        {
            // Printing is also reachable from the last wizard step, which calls the master view
            // directly instead of going through this event.
            PrintSTAGING();
        }

        #endregion
    }
}
