/*
 * Shows the summary header for one plug-in version and raises wizardStart when the start button is
 * clicked. When the plug-in is null or not available, UpdatePluginInfo shows an incomplete-drive
 * title and hides the image and version. Otherwise it shows the name, the firmware and a copy of
 * the picture.
 */
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using NGSolutionGlobals;
using System.IO;

namespace NGStagingFlashDriveView
{
    public partial class SummaryViewLayout : UserControl
    {
        public delegate void WizarStart();
        public event WizarStart wizardStart;

        public SummaryViewLayout()
        {
            InitializeComponent();
        }

        MemoryStream bitmapStream;

        BitmapImage bi;

        public void UpdatePluginInfo(ScannerPlugInVersion PlugIn)
        {
            if (ReferenceEquals(PlugIn, null) || !PlugIn.IsAvailable)
            {
                imgScannerFamilyImage.Visibility = System.Windows.Visibility.Collapsed;
                tbkPluginHeaderName.Text = "Incomplete Flash Drive";
                tbkPluginHeaderVersion.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                tbkPluginHeaderName.Text = PlugIn.FullName;
                tbkPluginHeaderVersion.Text = "Firmware version: " + PlugIn.Firmware;

                // Re-encodes the picture as PNG into a memory stream and loads a new BitmapImage
                // from it. The stream is rewound first because Save leaves its position at the
                // end.
                bitmapStream = new MemoryStream();
                PngBitmapEncoder pngEncode = new PngBitmapEncoder();
                pngEncode.Frames.Add(BitmapFrame.Create(PlugIn.Picture));
                pngEncode.Save(bitmapStream);
                bitmapStream.Seek(0, SeekOrigin.Begin);
                bi = new BitmapImage();
                bi.BeginInit();
                bi.StreamSource = bitmapStream;
                bi.EndInit();
                imgScannerFamilyImage.Source = bi;
                imgScannerFamilyImage.Visibility = System.Windows.Visibility.Visible;
                tbkPluginHeaderVersion.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void btnStartWizard_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // wizardStart is raised only when it has a subscriber.
            if (wizardStart != null)
                wizardStart();
        }
    }
}
