/*
 * Fills the fdContent flow document with paragraphs for one of three displays, chosen by which
 * setter the caller uses. The report walks the package document of a Scanner: first the root's
 * attributes, then each child element as a numbered rule. A Print button paginates that same
 * content. The instructions are fixed steps. The update check asks the manager which plug-ins from
 * the update source named in the settings are newer than the installed ones.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml;

using NGApplicationManager;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Shows the loading instructions, the printable report of a package, or the plug-in updates.
    /// </summary>
    public partial class ConfigPopupDialog : Window
    {
        public ConfigPopupDialog()
        {
            InitializeComponent();
        }

        #region Display Types
        /// <summary>
        /// SFDLoadInstructions with null shows how to load the flash drive; SFDPrintReports with a
        /// Scanner shows the report of its document and offers to print it.
        /// </summary>
        public void SetReportDialogDisplayType(GlobalEnumerations.LoadDialogType type, object param)
        {
            // Any type other than SFDPrintReports shows the instructions, and param is then not
            // read.
            if (type == GlobalEnumerations.LoadDialogType.SFDPrintReports)
            {
                this.Title = "Staging flash drive report";
                // param must be a Scanner here, and any other object throws InvalidCastException.
                XmlElement root = ((Scanner)param).Document.DocumentElement;
                this.AddParagraph("Staging flash drive package", true);
                this.AddAttributes(root);
                // Post-increment numbers the rules from 1, so the first rule is headed "Rule 1"
                // and the second "Rule 2".
                int rule_number = 1;
                // Each child is cast to XmlElement, so a comment or text node under the root would
                // throw. Documents built by SFDManager hold only rule elements there.
                foreach (XmlElement rule in root.ChildNodes)
                {
                    this.AddParagraph("Rule " + rule_number++, true);
                    this.AddAttributes(rule);
                }
                // The Print button is made visible only for the report.
                this.btnPrint.Visibility = Visibility.Visible;
            }
            else
            {
                this.Title = "Loading instructions";
                this.AddParagraph("Loading a staging flash drive", true);
                this.AddParagraph("1. Save the package to the flash drive with Save to flash drive.", false);
                this.AddParagraph("2. Remove the flash drive safely and plug it into the computer the scanners are attached to.", false);
                this.AddParagraph("3. The scanner service reads the package from the flash drive and runs each rule when its trigger occurs.", false);
                this.AddParagraph("4. Leave the flash drive in place until the scanners have taken the package.", false);
            }
        }

        /// <summary>
        /// CheckUpdate lists the plug-in updates of the update source, or says that there are none
        /// or that the source can't be read.
        /// </summary>
        public void SetDialogDisplayType(GlobalEnumerations.LoadDialogType type, object param)
        {
            // Neither type nor param is read, so calling this always runs the update check.
            this.Title = "Check for updates";
            ApplicationManager manager = ApplicationManager.GetManager();
            List<ScannerPlugInVersion> updates;
            // The update source is a catalogue-format file whose path comes from the settings,
            // relative to the program folder.
            GlobalEnumerations.IOReturnCodes result = manager.GetPlugInUpdates(manager.Resources.GetSettingPath(ApplicationManager.UPDATE_SOURCE_SETTING), out updates);
            if (result != GlobalEnumerations.IOReturnCodes.Success)
            {
                // Shows the enum name of the code, for example "(IOError)".
                this.AddParagraph("The update source can't be read (" + result + ").", false);
            }
            else if (updates.Count == 0)
            {
                this.AddParagraph("Every scanner plug-in is up to date.", false);
            }
            else
            {
                this.AddParagraph("Scanner plug-in updates", true);
                foreach (ScannerPlugInVersion update in updates)
                {
                    this.AddParagraph(update.FullName + " " + update.Version + " (firmware " + update.Firmware + ")", false);
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Every line of each display goes through here, and headings differ only by bold weight.
        /// </summary>
        private void AddParagraph(String text, bool heading)
        {
            Paragraph paragraph = new Paragraph(new Run(text));
            if (heading)
            {
                paragraph.FontWeight = FontWeights.Bold;
            }
            this.fdContent.Blocks.Add(paragraph);
        }

        private void AddAttributes(XmlElement element)
        {
            foreach (XmlAttribute attribute in element.Attributes)
            {
                // One line per attribute, for example "logging: True" or "time: 08:30".
                this.AddParagraph(attribute.Name + ": " + attribute.Value, false);
            }
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            PrintDialog print_dialog = new PrintDialog();
            if (print_dialog.ShowDialog() == true)
            {
                // Prints the same flow content the window shows, with the window title as the job
                // description.
                print_dialog.PrintDocument(((IDocumentPaginatorSource)this.fdContent).DocumentPaginator, this.Title);
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
