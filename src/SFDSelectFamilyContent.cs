using System;
using System.Windows;
using System.Windows.Controls;
using NGApplicationManager;
using NGSolutionGlobals;

namespace NGStagingFlashDriveView
{
    /// <summary>
    /// A button for each scanner family of the catalogue, and one for the connected scanners.
    /// </summary>
    public partial class SFDSelectFamilyContent : UserControl
    {
        #region Delegate and Events

        public delegate void ScannerFamilySelectedDelegate(ScannerFamily SelectedItem);

        /// <summary>
        /// Raised with the chosen family, or with null for the connected scanners.
        /// </summary>
        public event ScannerFamilySelectedDelegate ScannerFamilySelected;

        #endregion

        #region Constructors

        public SFDSelectFamilyContent()
        {
            InitializeComponent();
            foreach (ScannerFamily family in ApplicationManager.GetManager().GetScannerFamilyList())
            {
                this.AddFamilyButton(family.Name, family);
            }
        }

        /// <summary>
        /// With DeviceCount above 0, one more button offers the connected scanners.
        /// </summary>
        public SFDSelectFamilyContent(int DeviceCount)
            : this()
        {
            if (DeviceCount > 0)
            {
                this.AddFamilyButton("Connected scanners (" + DeviceCount + ")", null);
            }
        }

        #endregion

        private void AddFamilyButton(String caption, ScannerFamily family)
        {
            Button button = new Button();
            button.Content = caption;
            button.Tag = family;
            button.Margin = new Thickness(0, 0, 0, 4);
            button.Click += new RoutedEventHandler(btnScannerFamily_Click);
            this.stkScannerFamilies.Children.Add(button);
        }

        private void btnScannerFamily_Click(object sender, RoutedEventArgs e)
        {
            ScannerFamilySelected(((Button)sender).Tag as ScannerFamily);
        }
    }
}
