/*
 * Shows one scanner plugin's full name, a bullet list of its latest plugin's models and its
 * picture, and offers a button to change the plugin. The plugin constructor fills everything once
 * at construction, while the default constructor leaves the view empty. The change button asks for
 * confirmation in a message dialog. PluginChanged is raised only when the user answers OK.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using NGApplicationManager;
using NGDialogs;
using NGHelp;
using NGSolutionGlobals;
using System.Net.NetworkInformation;
using System.Windows.Threading;

namespace NGStagingFlashDriveView
{
    #region SFDSupportedScannerModelView

    /// <summary>
    /// $APP_VIEW: NGStagingFlashDriveView
    /// 
    /// An SFDSupportedScannerModelView panel for the new configuration use workflow.
    /// Shows the scanner plugin name, its models and its picture.
    /// </summary>
    public partial class SFDSupportedScannerModelView : UserControl
    {
        #region Delegate

        public delegate void ChangePlugin();

        #endregion

        #region Event Handlers

        public event ChangePlugin PluginChanged;

        #endregion

        #region Member Fields

        /// <summary>
        /// Set only by the plugin constructor; it stays null with the default constructor.
        /// </summary>
        ScannerPlugIn scanner_plugin;

        #endregion


        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SFDSupportedScannerModelView()
        {
            InitializeComponent();
        }

        public SFDSupportedScannerModelView(ScannerPlugIn scanner_plugin)
            : this()
        {
            this.scanner_plugin = scanner_plugin;
            // Clearing first leaves the span with just the plugin's full name.
            spnScannerPluginName.Inlines.Clear();
            spnScannerPluginName.Inlines.Add(this.scanner_plugin.FullName);
            foreach (string item in this.scanner_plugin.LatestPlugIn.Models)
            {
                // Each model becomes its own line prefixed with "• ", so models "A" and "B" give
                // the lines "• A" and "• B".
                stkpnlModels.Children.Add(new TextBlock() { Text = "• " + item });
            }
            // If assigning the picture throws, the exception is swallowed and the view shows no
            // image.
            try
            {
                imgScannerFamilyImage.Source = scanner_plugin.Picture;
            }
            catch (System.Exception e)
            {
                //No picture...
            }
        }

        #endregion

        private void btnChangeModel_Click(object sender, RoutedEventArgs e)
        {
            MessageDialog ad = new MessageDialog();
            // The dialog is modal over the main window, and ActionType is read after ShowDialog
            // returns.
            ad.SetMessageDialogType(GlobalEnumerations.MessageDialogType.SMSPluginChangeWindow, null);
            ad.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            ad.ShowDialog();
            // Any answer other than OK leaves the plugin as it is and raises nothing.
            if (ad.ActionType == GlobalEnumerations.MessageActionType.Ok)
            {
                if (PluginChanged != null)
                {
                    PluginChanged();
                }
            }
        }
    }

    #endregion
}
