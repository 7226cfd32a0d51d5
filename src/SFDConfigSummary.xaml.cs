using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGStagingFlashDriveView
{
    /// <summary>
    /// Contains all the content items for setting up a flash drive.
    /// </summary>
    public partial class SFDConfigSummary : UserControl
    {
        /// <summary>
        /// The summary item in the XAML comes from the parameterless constructor, so it has no
        /// panel or package set.
        /// </summary>
        public SFDConfigSummary()
        {
            InitializeComponent();
        }
    }
}
