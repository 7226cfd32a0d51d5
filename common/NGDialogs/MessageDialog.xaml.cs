/*
 * A modal message box driven by a type. A static table supplies the title and text, except for
 * Help, whose caller passes them. A switch chooses the buttons, showing two for three of the types
 * and one for all others. SetButtons presets ActionType to the second button's action, so closing
 * the window any other way reports that action. A button click stores the button's Tag and closes,
 * and callers read ActionType once ShowDialog returns.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// A message with one or two buttons; the pressed button becomes ActionType. Closing the
    /// window without a button gives the answer of the second button (No or Cancel).
    /// </summary>
    public partial class MessageDialog : Window
    {
        #region Private Variables
        /// <summary>
        /// The title and text of each type; {0} is the kind of file that failed.
        /// </summary>
        private static readonly Dictionary<GlobalEnumerations.MessageDialogType, String[]> messages = new Dictionary<GlobalEnumerations.MessageDialogType, String[]>()
        {
            { GlobalEnumerations.MessageDialogType.M020_FileExists, new String[] { "File exists", "The {0} already exists." } },
            { GlobalEnumerations.MessageDialogType.M021_InvalidXmlFormat, new String[] { "Invalid file", "The {0} is not in the staging package format." } },
            { GlobalEnumerations.MessageDialogType.M022_IOError, new String[] { "File error", "The {0} could not be read or written. Check that the file and its folder exist." } },
            { GlobalEnumerations.MessageDialogType.M023_UnauthorizedAccess, new String[] { "Access denied", "You do not have permission to write the {0} there." } },
            { GlobalEnumerations.MessageDialogType.M024_UnknownError, new String[] { "Unknown error", "An unknown error occurred with the {0}." } },
            { GlobalEnumerations.MessageDialogType.M093_PackageDropRule, new String[] { "Drop rule", "Remove this rule from the package?" } },
            { GlobalEnumerations.MessageDialogType.M117_StagingPackageNotComplete, new String[] { "Package not complete", "Give the package a name and choose a scanner for every rule before saving it." } },
            { GlobalEnumerations.MessageDialogType.M118_StagingRuleNotComplete, new String[] { "Rule not complete", "Choose a scanner for this rule first." } },
            { GlobalEnumerations.MessageDialogType.M120_FileFLASHDRIVEFileConflict, new String[] { "File on the flash drive", "The flash drive already holds this package file. Overwrite it?" } },
            { GlobalEnumerations.MessageDialogType.M123_STGAddSMSRuleFailed, new String[] { "Rule not added", "A package holds at most " + SMSPackage.MAXIMUM_RULES + " rules." } },
            { GlobalEnumerations.MessageDialogType.M124_NoScannerPluginsFound, new String[] { "No scanner plug-ins", "No scanner plug-ins were found for this choice." } },
            { GlobalEnumerations.MessageDialogType.rule_is_already_exist, new String[] { "Rule already exists", "The package already has a rule for this scanner." } },
            { GlobalEnumerations.MessageDialogType.SMSPluginChangeWindow, new String[] { "Change scanner", "Choose another scanner for this rule? The current choice is cleared." } }
        };

        /// <summary>
        /// Replaced by SetButtons, which SetMessageDialogType calls for every type.
        /// </summary>
        private GlobalEnumerations.MessageActionType action_type = GlobalEnumerations.MessageActionType.Cancel;
        #endregion

        public MessageDialog()
        {
            InitializeComponent();
        }

        public GlobalEnumerations.MessageActionType ActionType
        {
            get { return this.action_type; }
        }

        /// <summary>
        /// Sets title, text and buttons for the type. Help takes String[] { title, text }; an
        /// IOCategory names the kind of file that failed.
        /// </summary>
        public void SetMessageDialogType(GlobalEnumerations.MessageDialogType type, object param)
        {
            // A type that is neither Help nor a key of the table throws KeyNotFoundException. For
            // Help, param is the String[] and so gives "file" as the file kind.
            String[] message = (type == GlobalEnumerations.MessageDialogType.Help ? (String[])param : messages[type]);
            // Only an IOCategory changes the wording. Texts without {0} ignore it, while M022 with
            // IOCategory.STAGING reads "The staging package file could not be read or written...".
            // Help text also passes through String.Format, so any literal braces in it must be
            // doubled.
            String file_kind = (param is GlobalEnumerations.IOCategory ? "staging package file" : "file");
            this.Title = message[0];
            this.tbkMessage.Text = String.Format(message[1], file_kind);

            switch (type)
            {
                case GlobalEnumerations.MessageDialogType.M093_PackageDropRule:
                    this.SetButtons(GlobalEnumerations.MessageActionType.Yes, GlobalEnumerations.MessageActionType.No);
                    break;
                case GlobalEnumerations.MessageDialogType.M120_FileFLASHDRIVEFileConflict:
                    this.SetButtons(GlobalEnumerations.MessageActionType.Overwrite, GlobalEnumerations.MessageActionType.Cancel);
                    break;
                case GlobalEnumerations.MessageDialogType.SMSPluginChangeWindow:
                    this.SetButtons(GlobalEnumerations.MessageActionType.Ok, GlobalEnumerations.MessageActionType.Cancel);
                    break;
                // A single Ok button is shown. The hidden second button is still set to Cancel, so
                // closing through the title bar reports Cancel while clicking Ok reports Ok.
                default:
                    this.SetButtons(GlobalEnumerations.MessageActionType.Ok, GlobalEnumerations.MessageActionType.Cancel);
                    this.btnSecond.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        private void SetButtons(GlobalEnumerations.MessageActionType first, GlobalEnumerations.MessageActionType second)
        {
            // Content shows the enum name, such as "Overwrite", and Tag holds the value that
            // btnAction_Click reads back.
            this.btnFirst.Content = first.ToString();
            this.btnFirst.Tag = first;
            this.btnSecond.Content = second.ToString();
            this.btnSecond.Tag = second;
            // Visibility is reset here because the default branch collapses the second button only
            // after this call.
            this.btnSecond.Visibility = Visibility.Visible;
            // The preset answer covers a window closed without pressing either button.
            this.action_type = second;
        }

        private void btnAction_Click(object sender, RoutedEventArgs e)
        {
            // Both buttons share this handler, and the Tag set by SetButtons tells them apart.
            this.action_type = (GlobalEnumerations.MessageActionType)((Button)sender).Tag;
            this.Close();
        }
    }
}
