/*
 * Shows a user control whose overview help button opens the feature matrix through the help
 * provider.
 */
using System.Windows;
using System.Windows.Controls;

using NGSolutionGlobals;
using NGHelp;

namespace NGStagingFlashDriveView
{
    /// <summary>
    /// Interaction logic for WhatIsSFD.xaml
    /// </summary>
    public partial class WhatIsSFD : UserControl
    {
        public WhatIsSFD()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Ignores sender and event arguments; the click only opens help.
        /// </summary>
        private void btnOverviewHelp_Click(object sender, RoutedEventArgs e)
        {
            NGHelpProvider.ShowFeatureMatrix();
        }
    }
}
