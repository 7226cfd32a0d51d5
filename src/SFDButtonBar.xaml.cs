/*
 * Turns clicks on the four wizard buttons (back, next, done, cancel) into parameterless events for
 * the hosting view. Each click handler raises its matching event directly, with no null check, so
 * every event needs a subscriber before its button is clicked.
 */
using System.Windows;
using System.Windows.Controls;

namespace NGStagingFlashDriveView
{
    public partial class SFDButtonBar : UserControl
    {
        #region public Delegates and Events

        /// <summary>
        /// One delegate type per event, and all four share the same empty signature, so handlers
        /// take no arguments.
        /// </summary>
        public delegate void BackButtonDelegate();
        public event BackButtonDelegate BackButton;

        public delegate void NextButtonDelegate();
        public event NextButtonDelegate NextButton;

        public delegate void DoneButtonDelegate();
        public event DoneButtonDelegate DoneButton;

        public delegate void CancelButtonDelegate();
        public event CancelButtonDelegate CancelButton;

        #endregion

        public SFDButtonBar()
        {
            InitializeComponent();
        }

        #region Event handlers

        private void btnBackWizard_Click(object sender, RoutedEventArgs e)
        {
            BackButton();
        }

        private void btnNextWizard_Click(object sender, RoutedEventArgs e)
        {
            NextButton();
        }

        private void btnDoneWizard_Click(object sender, RoutedEventArgs e)
        {
            DoneButton();
        }

        private void btnCancelWizard_Click(object sender, RoutedEventArgs e)
        {
            CancelButton();
        }

        #endregion

    }
}
