/*
 * Edits a package's name and description, with help expanders, a remaining-character counter and a
 * digit-only filter for the version box. On load, the package given to the constructor becomes the
 * object instance of the "nameNoteData" ObjectDataProvider resource, so markup bindings to that
 * provider read and write the package. Each change to the name is checked against the file-name
 * rules and the printable-ASCII rule. A failing edit is rolled back to the last accepted name and
 * the error text is shown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using NGApplicationManager;
using NGDialogs;
using NGHelp;
using NGSolutionGlobals;
using System.Net.NetworkInformation;
using System.Windows.Threading;
using System.IO;
using System.Windows.Data;

namespace NGStagingFlashDriveView
{
    #region SFDRuleData

    /// <summary>
    /// $APP_VIEW: NGStagingFlashDriveView
    /// 
    /// The name and description panel of a Staging flash drive package.
    /// </summary>
    public partial class SFDRuleData : UserControl
    {
        /// <summary>
        /// Last name that passed validation; it starts empty, so an invalid first entry empties the
        /// box.
        /// </summary>
        String validName = "";

        #region Member Fields

        /// <summary>
        /// Stays null when the default constructor is used, and Loaded then hands null to the data
        /// provider.
        /// </summary>
        private SMSPackage staging_Package;

        #endregion


        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SFDRuleData()
        {
            InitializeComponent();
            
        }

        public SFDRuleData(SMSPackage staging_package)
            : this()
        {
            staging_Package = staging_package;

        }

        #endregion


        #region Control Event Handlers

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            spnRemainingSpace.Inlines.Clear();
            // The counter shows MaxLength minus the current length: with a MaxLength of 200 and 35
            // characters typed, it shows 165.
            spnRemainingSpace.Inlines.Add((txtRuleDesc.MaxLength - txtRuleDesc.Text.Length).ToString());
        }

        /// <SUMMARY> UserControl_Loaded </SUMMARY>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // FindResource throws if the key is not found, and the "as" cast yields null when the
            // resource is of another type.
            ObjectDataProvider myObjectDataProvider = this.FindResource( "nameNoteData") as ObjectDataProvider;
            myObjectDataProvider.ObjectInstance = staging_Package;
        }

        private void expHowToVideos_Expanded(object sender, RoutedEventArgs e)
        {
            //collapse the others
            expSMSOverview.IsExpanded = false;
            // The how-to and what-is expanders close both the overview and deploy expanders but
            // not each other, while the overview and deploy expanders only close one another.
            expDeploySMS.IsExpanded = false;
        }

        private void expWhatIsSMS_Expanded(object sender, RoutedEventArgs e)
        {
            //collapse the others
            expSMSOverview.IsExpanded = false;
            expDeploySMS.IsExpanded = false;
        }

        private void expSMSOverview_Expanded(object sender, RoutedEventArgs e)
        {
            //collapse the others
            expDeploySMS.IsExpanded = false;
        }

        private void expDeploySMS_Expanded(object sender, RoutedEventArgs e)
        {
            //collapse the others
            expSMSOverview.IsExpanded = false;
        }

        private void txtSmsPackageName_Changed(object sender, TextChangedEventArgs e)
        {
            // Validation for package name

            // Checks to see if the file name contains invalid characters
            if (txtSmsPackageName.Text.IndexOfAny(Path.GetInvalidFileNameChars()) != -1 || !FileNameValidationEx(txtSmsPackageName.Text))
            {
                // Setting Text raises this handler again; that nested call accepts the old name
                // and collapses the error. The next line must therefore run afterwards to leave
                // the error visible.
                txtSmsPackageName.Text = validName;
                tbkNameValidationError.Visibility = Visibility.Visible;
            }
            else
            {
                // For example, "Scan1" is accepted. Typing "Scan1?" reverts the box to "Scan1"
                // because '?' is an invalid file-name character, and "Scané" reverts because é is
                // outside 32–127.
                validName = txtSmsPackageName.Text;
                tbkNameValidationError.Visibility = Visibility.Collapsed;
            }
        }

        #endregion

        private void btnWhatisThis_Click(object sender, RoutedEventArgs e)
        {
            // The two strings are handed to the Help-type MessageDialog. Setting Owner to the main
            // window keeps the modal dialog over it, and ShowDialog blocks until it closes.
            String[] args = new String[] { "Staging flash drive Name", "The Staging flash drive name is the file name assigned to the Staging flash drive package, which is visible in the Windows operating system." };
            MessageDialog m = new MessageDialog();
            m.SetMessageDialogType(GlobalEnumerations.MessageDialogType.Help, args);
            m.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            m.ShowDialog();
        }

        #region Preview Text Filtering

        private void txtVersion_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the event handled cancels the typed text, so "7" goes through and "a" is
            // dropped.
            e.Handled = !AreAllValidNumericChars(e.Text);

            base.OnPreviewTextInput(e);
        }

        #endregion

        #region Validation Methods

        /// <summary>
        /// Accepts a string only when every character code is between 32 and 127 inclusive. Control
        /// characters and any non-ASCII character reject the whole string, and an empty string
        /// passes.
        /// </summary>
        private bool FileNameValidationEx(string input)
        {
            foreach (char character in input)
            {
                if (character >= 32 && character <= 127)
                {
                    continue;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// An empty string returns true. Char.IsDigit also accepts Unicode decimal digits outside
        /// 0–9.
        /// </summary>
        private bool AreAllValidNumericChars(string str)
        {
            bool ret = true;

            for (int i = 0; i < str.Length; i++)
            {
                Char c = str[i];
                // Once one character fails, ret stays false for the rest of the loop.
                ret = ret && (Char.IsDigit(c));
            }

            return ret;
        }
        
        #endregion




    }

    #endregion
}
