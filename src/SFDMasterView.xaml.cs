/*
 * Hosts a staging package editor that switches between a step-by-step rule wizard (an SFDPanel
 * inside the scroll viewer) and a summary layout. The constructors set the package, wire the
 * button bar and main menu handlers, then build the panel, and the package-taking constructor then
 * runs the Done logic so the package opens in summary view. Back and Next ask the panel for its
 * new position and resync the buttons, while Done checks the selected rule before collapsing the
 * wizard. Both save paths check completeness, ask for a target file, notify the owning tab, save
 * through the application manager and report failures in modal dialogs.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using NGSFDManager;
using NGSolutionGlobals;
using NGDialogs;
using NGApplicationManager;
using System.Windows.Input;

namespace NGStagingFlashDriveView
{
    /// <summary>
    /// Interaction logic for SFDMasterView.xaml
    /// </summary>
    public partial class SFDMasterView : UserControl
    {
        public delegate void RefreshRecentFileDelegate();
        /// <summary>
        /// Carries the tab's GUID and the package's current name so the owner can relabel the right
        /// tab; raised after main link clicks and before each save attempt.
        /// </summary>
        public delegate void UpdateTabHeaderDelegate(Guid GUID, string name);

        #region Private Variables
        /// <summary>
        /// The package being edited, set once by a constructor; rule adding, printing, saving and
        /// the summary all read it.
        /// </summary>
        private SMSPackage staging_package = null;
        NGSFDManager.SFDManager stagFlashDrPackageManager = null;

        /// <summary>
        /// Built by CreateNewSTAGPanel; its CurrentPosition and SelectedRulePanel drive button
        /// enabling, rule checks and the summary item.
        /// </summary>
        private SFDPanel staging_panel = null;
        /// <summary>
        /// Created on the first Done and then only refreshed with Update on later ones, so its list
        /// view handler is subscribed once.
        /// </summary>
        private SummaryContentItem stagingSummaryItem = null;
        /// <summary>
        /// Created lazily on the first Done; the null check keeps the wizardStart handler from
        /// being attached again on later Done calls.
        /// </summary>
        private SummaryViewLayout stagingSummaryViewLayOut = null;
        #endregion

        #region Properties
        public SFDPanel GetStagingPanel
        {
            get { return staging_panel; }
        }

        /// <summary>
        /// Identifies this view to its owner; it is passed unchanged with every
        /// StagPackageNameChanged event.
        /// </summary>
        private Guid _tabGUID = Guid.Empty;
        public System.Guid TabGUID
        {
            get { return _tabGUID; }
            set { _tabGUID = value; }
        }

        public SMSPackage Staging_Package
        {
            get { return staging_package; }
        }

        private Positions current_position;

        /// <summary>
        /// After a successful save this receives the package Name, not the path chosen in the save
        /// dialog.
        /// </summary>
        private String _PackageFileName = String.Empty;
        public string PackageFileName
        {
            get { return _PackageFileName; }
            set { _PackageFileName = value; }
        }

        /// <summary>
        /// The save methods update staging_package.GlobalData.IsSaved; nothing shown here changes
        /// this field.
        /// </summary>
        private Boolean _IsSaved = true;
        public Boolean IsSaved
        {
            get { return _IsSaved; }
            set { _IsSaved = value; }
        }


        private String stag_filename = "";
        public String STAGFileName
        {
            get { return stag_filename; }
            set { stag_filename = value; }
        }
        #endregion

        #region Inner Enum
        enum Positions
        {
            NAMES_NOTES,
            DEVICES,
            LOGS,
            ACTIVATION_TRIGGER,
            LOAD_PRINT
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised after each successful save so the owner can refresh its recent file list.
        /// </summary>
        public event RefreshRecentFileDelegate RefreshRecentFiles = null;
        public event UpdateTabHeaderDelegate StagPackageNameChanged = null;
        #endregion

        #region Constructors
        /// <summary>
        /// Takes the package from the application manager and stays in wizard mode; unlike the
        /// other constructor it does not run the Done logic, so no summary layout exists until Done
        /// is pressed.
        /// </summary>
        public SFDMasterView()
        {
            InitializeComponent();
            staging_package = ApplicationManager.GetManager().GetSFDPackage();
            SetupSystemDelegates();
            CreateNewSTAGPanel();
        }

        /// <summary>
        /// Opens a given package directly in summary view.
        /// </summary>
        public SFDMasterView(SMSPackage package)
        {
            InitializeComponent();
            SetupSystemDelegates();

            this.staging_package = package;
            CreateNewSTAGPanel();
            // Must follow CreateNewSTAGPanel, because the Done logic reads
            // staging_panel.SelectedRulePanel and builds the summary item from the panel.
            DoneButton_Click();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Puts a new panel in the scroll viewer, subscribes to its rule item and main link clicks,
        /// and starts the buttons at the first step, so Back is disabled and Next enabled.
        /// </summary>
        private void CreateNewSTAGPanel()
        {
            staging_panel = new SFDPanel(this);
            staging_panel.RuleItemClick += new SFDPanel.RuleItemClickHandler(staging_panel_RuleItemClick);
            staging_panel.MainLinkClick += new SFDPanel.ClickMainLinkHandler(staging_panel_MainLinkClick);
            this.scrlvwrSTAGPanel.Content = staging_panel;
            SetNavigationButtonEnableDisable(SFDPanel.Positions.NAMES_NOTES);
        }


        /// <summary>
        /// After a jump from the panel's main links, resyncs Back and Next with the panel's
        /// position and sends the current package name to the owning tab.
        /// </summary>
        void staging_panel_MainLinkClick(object sender, RuleCategoryArgs rparam)
        {
            SetNavigationButtonEnableDisable(staging_panel.CurrentPosition);
            if (StagPackageNameChanged != null)
                StagPackageNameChanged(TabGUID, staging_package.Name);
        }

        /// <summary>
        /// Rule item clicks only resync Back and Next with the panel's current position; no name
        /// notification is sent.
        /// </summary>
        void staging_panel_RuleItemClick(object sender, RuleDataArgs rdata)
        {
            SetNavigationButtonEnableDisable(staging_panel.CurrentPosition);
        }


        /// <summary>
        /// Each call adds handlers with +=, so calling this more than once would run every handler
        /// once per call; each constructor calls it exactly once.
        /// </summary>
        private void SetupSystemDelegates()
        {
            this.barControlButtons.DoneButton += new SFDButtonBar.DoneButtonDelegate(DoneButton_Click);
            this.barControlButtons.CancelButton +=new SFDButtonBar.CancelButtonDelegate (CancelButton_Click);
            this.barControlButtons.NextButton+=new SFDButtonBar.NextButtonDelegate (NextButton_Click);
            this.barControlButtons.BackButton += new SFDButtonBar.BackButtonDelegate(BackButton_Click);

            this.barMainMenu.SaveSTAGINGFile += new MainMenu.SaveSTAGINGFileDelegate(SaveStagingFile_Click);
            this.barMainMenu.SaveSTAGINGtoFlashDriveFile += new MainMenu.SaveSTAGINGFiletoFlashDriveDelegate(SaveSTAGINGtoFlashDriveFile_Click);
            this.barMainMenu.AddRule += new MainMenu.AddRuleDelegate(AddRule_Click);
            this.barMainMenu.DropRule += new MainMenu.DropRuleDelegate(DropRule_Click);

            this.barMainMenu.PrintSTAGING += new MainMenu.PrintSTAGDelegate(PrintSTAGING_Click);
        }

        /// <summary>
        /// Leaves summary view for the wizard, reversing the visibility changes made by
        /// DoneButton_Click. Add Rule is always enabled, but Drop Rule only when the package holds
        /// more than one rule: with 1 rule it stays disabled, with 2 it is enabled, so the menu
        /// cannot drop the last rule.
        /// </summary>
        public void stagingSummaryLayOut_wizardStart()
        {
            this.barMainMenu.mnuAddRule.IsEnabled = true;
            if (staging_package.Rules.Count > 1)
                this.barMainMenu.mnuDropRule.IsEnabled = true;
            else
                this.barMainMenu.mnuDropRule.IsEnabled = false;

            this.barMainMenu.mnuAddRule.Visibility = Visibility.Visible;
            this.barMainMenu.mnuDropRule.Visibility = Visibility.Visible;

            this.gdStagSummaryholder.Visibility = Visibility.Collapsed;
            this.grPackageConfigHosder.Visibility = Visibility.Visible;
            this.barControlButtons.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Shows the loading instructions dialog modally over the main window; no scanner data is
        /// passed, unlike printing.
        /// </summary>
        public void StagLoadingInstructions_Clicked()
        {
            ConfigPopupDialog wizard = new ConfigPopupDialog();
            wizard.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            wizard.SetReportDialogDisplayType(GlobalEnumerations.LoadDialogType.SFDLoadInstructions, null);
            wizard.ShowDialog();
            wizard = null;
        }

        /// <summary>
        /// Builds the scanner DOM for the current package under a wait cursor, then hands it to the
        /// report dialog shown modally over the main window.
        /// </summary>
        public void PrintSTAGING_Click()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            Scanner scan = ApplicationManager.GetManager().GetSFDScannerDOM(this.staging_package);
            Mouse.OverrideCursor = Cursors.Arrow;

            ConfigPopupDialog report_dialog = new ConfigPopupDialog();
            report_dialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            report_dialog.SetReportDialogDisplayType(GlobalEnumerations.LoadDialogType.SFDPrintReports, scan);
            report_dialog.ShowDialog();
            report_dialog = null;
        }

        /// <summary>
        /// Menu version: after confirmation removes the panel's current rule through RemoveRule
        /// with no argument; any answer other than Yes leaves the rules unchanged.
        /// </summary>
        private void DropRule_Click()
        {
            MessageDialog dialog = new MessageDialog();
            dialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.M093_PackageDropRule, null);
            dialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;

            dialog.ShowDialog();

            if (dialog.ActionType == GlobalEnumerations.MessageActionType.Yes)
            {
                staging_panel.RemoveRule();
            }

            dialog = null;
        }

        /// <summary>
        /// Same confirmation as the menu version, but removes the given rule panel; answers other
        /// than Yes change nothing.
        /// </summary>
        public void DropRule_Click(RulePanel rule_panel)
        {
            MessageDialog dialog = new MessageDialog();
             dialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.M093_PackageDropRule, null);
            dialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;

            dialog.ShowDialog();

            if (dialog.ActionType == GlobalEnumerations.MessageActionType.Yes)
            {
                this.staging_panel.RemoveRule(rule_panel);
            }

            dialog = null;
        }

        /// <summary>
        /// A selected rule panel whose configuration check returns false blocks adding; with no
        /// selection the check is skipped. The package decides whether a rule can be added and
        /// returns it through the out parameter, and a refusal shows the M123 message instead.
        /// </summary>
        public void AddRule_Click()
        {
            if ((staging_panel.SelectedRulePanel != null) && !staging_panel.SelectedRulePanel.PopInvlidConfigFileMessage())
            {
                return;
            }

            SMSRule newRule;
            bool ruleAdded = staging_package.AddNewRule(out newRule);

            if (ruleAdded == true)
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // Firmware download is switched on before the panel receives the rule.
                newRule.EnableFirmwareDownload = true;
                this.staging_panel.AddNewRule(newRule);
                Mouse.OverrideCursor = Cursors.Arrow;
            }
            else
            {
                MessageDialog dialog = new MessageDialog();
                 dialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.M123_STGAddSMSRuleFailed, null);
                dialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;

                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Menu handler; the save result is discarded.
        /// </summary>
        public void SaveStagingFile_Click()
        {
            SaveStagingPackage();
        }

        /// <summary>
        /// Menu handler for the flash drive save; the result is discarded.
        /// </summary>
        public void SaveSTAGINGtoFlashDriveFile_Click()
        {
            SaveStagingPackageToFlashDrive();
        }


        /// <summary>
        /// Returns true only when the package was written successfully. An incomplete package, a
        /// cancelled file dialog or a failed write all return false, and only the first and last
        /// show a message.
        /// </summary>
        public bool SaveStagingPackage()
        {
            if (this.staging_package.IsStagingPackageComplete == false)
            {
                MessageDialog dialog = new MessageDialog();
                dialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.M117_StagingPackageNotComplete, null);
                dialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;

                dialog.ShowDialog();
                dialog = null;
                return false;
            }

            string save_location = "";
            // The dialog starts in the configured staging folder when the package has no filename
            // yet, otherwise at its current file.
            if (staging_package.Filename == "")
            {
                save_location = NGApplicationManager.Paths.StagingPath;
            }
            else
            {
                save_location = staging_package.Filename;
            }

            Mouse.OverrideCursor = Cursors.Wait;
             String selected_filename = NGCommonDialogs.SaveStagingConfiguration(GlobalEnumerations.StagingStorageType.File, 
                                                                                  staging_package.Name, 
                                                                                  save_location, 
                                                                                  ".stgcfg",
                                                                                  ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/file/staging/filter"),
                                                                                  ApplicationManager.GetManager().MainWindowObject as Window);
            Mouse.OverrideCursor = Cursors.Arrow;

            // An empty or null result is treated as cancel; the package and its filename stay
            // untouched.
            if (String.IsNullOrEmpty(selected_filename))
            {
                return false;
            }

            // The tab is notified before the write, so its header reflects the package name even
            // if the save then fails.
            if (StagPackageNameChanged != null)
                StagPackageNameChanged (TabGUID, staging_package.Name);

            // The chosen path is stored before the write, so after a failed save the package keeps
            // it and the next save dialog opens there.
            staging_package.Filename = selected_filename;
            GlobalEnumerations.IOReturnCodes result = ApplicationManager.GetManager().SaveSFDPackage(staging_package, staging_package.Filename);
            if (result == GlobalEnumerations.IOReturnCodes.Success)
            {
                // On success the recent file list is refreshed, the package name recorded and the
                // package marked saved.
                RefreshRecentFiles();
                this._PackageFileName = staging_package.Name;
                staging_package.GlobalData.IsSaved = true;
                return true;
            }

        
            MessageDialog message_dialog = new MessageDialog();

            // Each failure code maps to its own message; UnknownError and any other code,
            // including FileFLASHDRIVEConflict, share the M024 message. Unlike ShowErrorMessage,
            // no answer here lets the method return true.
            staging_package.GlobalData.IsSaved = false;
            switch (result)
            {
                case GlobalEnumerations.IOReturnCodes.FileExists:
                    message_dialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.M020_FileExists, GlobalEnumerations.IOCategory.STAGING);
                    break;

                case GlobalEnumerations.IOReturnCodes.InvalidXmlFormat:
                    message_dialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.M021_InvalidXmlFormat, GlobalEnumerations.IOCategory.STAGING);
                    break;

                case GlobalEnumerations.IOReturnCodes.IOError:
                    message_dialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.M022_IOError, GlobalEnumerations.IOCategory.STAGING);
                    break;

                case GlobalEnumerations.IOReturnCodes.UnAuthorizedAccess:
                    message_dialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.M023_UnauthorizedAccess, GlobalEnumerations.IOCategory.STAGING);
                    break;

                case GlobalEnumerations.IOReturnCodes.UnknownError:
                    message_dialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.M024_UnknownError, GlobalEnumerations.IOCategory.STAGING);
                    break;

                default:
                     message_dialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.M024_UnknownError, GlobalEnumerations.IOCategory.STAGING);
                     break;
            }

            message_dialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            message_dialog.ShowDialog();

            message_dialog = null;
            return false;
        }


        /// <summary>
        /// Flash drive variant of SaveStagingPackage with two differences: the dialog starts on the
        /// first removable drive, and the chosen target is checked with IsSFDFolderExist before
        /// writing. It returns true on success, and also when a failed write reports
        /// FileFLASHDRIVEConflict and the user answers Overwrite.
        /// </summary>
        public bool SaveStagingPackageToFlashDrive()
        {
            if (this.staging_package.IsStagingPackageComplete == false)
            {
                MessageDialog dialog = new MessageDialog();
                dialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.M117_StagingPackageNotComplete, null);
                dialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;

                dialog.ShowDialog();
                dialog = null;
                return false;
            }

            string save_location = "";
            // With no removable drive the start location is null; otherwise the first entry of the
            // drive list is used.
            if (ApplicationManager.GetManager().GetRemovableFlashDriveList().Count > 0)
            {
                save_location = ApplicationManager.GetManager().GetRemovableFlashDriveList()[0];
            }
            else
            {
                save_location = null;
            }


            Mouse.OverrideCursor = Cursors.Wait;
            String selected_filename = NGCommonDialogs.SaveStagingConfiguration(GlobalEnumerations.StagingStorageType.Flashdrive, 
                                                                                 staging_package.Name, 
                                                                                 save_location, 
                                                                                 ".stgcfg",
                                                                                 ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/file/staging/filter"),
                                                                                 ApplicationManager.GetManager().MainWindowObject as Window);
            Mouse.OverrideCursor = Cursors.Arrow;


            if (String.IsNullOrEmpty(selected_filename))
            {
                return false;
            }

            // Success goes straight on; any other code shows its message and stops the save,
            // except FileFLASHDRIVEConflict answered with Overwrite, which lets the write proceed.
            GlobalEnumerations.IOReturnCodes code = ApplicationManager.GetManager().IsSFDFolderExist(staging_package, selected_filename);
            if ((code != GlobalEnumerations.IOReturnCodes.Success) && (ShowErrorMessage(code) == false))
            {
                return false;
            }

            if (StagPackageNameChanged != null)
                StagPackageNameChanged(TabGUID, staging_package.Name);

            staging_package.Filename = selected_filename;
            GlobalEnumerations.IOReturnCodes result = ApplicationManager.GetManager().SaveSFDPackage(staging_package, staging_package.Filename);
            if (result == GlobalEnumerations.IOReturnCodes.Success)
            {
                RefreshRecentFiles();
                this._PackageFileName = staging_package.Name;
                staging_package.GlobalData.IsSaved = true;
                return true;
            }

            // After a failed write the package is marked unsaved, and the result of
            // ShowErrorMessage becomes the return value.
            staging_package.GlobalData.IsSaved = false;
                
            if (ShowErrorMessage(result) == false)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Shows the message for a failure code modally over the main window and returns whether to
        /// go on. Only FileFLASHDRIVEConflict can return true, and only when the user picks
        /// Overwrite; every other code, including unknown ones, returns false.
        /// </summary>
        private bool ShowErrorMessage(NGSolutionGlobals.GlobalEnumerations.IOReturnCodes code)
        {
            bool returnValue = false;

            MessageDialog dialog = new MessageDialog();

            switch (code)
            {
                case GlobalEnumerations.IOReturnCodes.FileExists:
                    dialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.M020_FileExists, GlobalEnumerations.IOCategory.STAGING);
                    dialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;

                    dialog.ShowDialog();
                    returnValue = false;
                   break;

                case GlobalEnumerations.IOReturnCodes.InvalidXmlFormat:
                   dialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.M021_InvalidXmlFormat, GlobalEnumerations.IOCategory.STAGING);
                    dialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;

                   dialog.ShowDialog();
                    returnValue = false;
                   break;

                case GlobalEnumerations.IOReturnCodes.IOError:
                   dialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.M022_IOError, GlobalEnumerations.IOCategory.STAGING);
                    dialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;

                   dialog.ShowDialog();
                    returnValue = false;
                   break;

                case GlobalEnumerations.IOReturnCodes.UnAuthorizedAccess:
                   dialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.M023_UnauthorizedAccess, GlobalEnumerations.IOCategory.STAGING);
                    dialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;

                   dialog.ShowDialog();
                    returnValue = false;
                   break;

                case GlobalEnumerations.IOReturnCodes.UnknownError:
                   dialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.M024_UnknownError, GlobalEnumerations.IOCategory.STAGING);
                    dialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;

                   dialog.ShowDialog();
                    returnValue = false;
                   break;

                case GlobalEnumerations.IOReturnCodes.FileFLASHDRIVEConflict:
                   dialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.M120_FileFLASHDRIVEFileConflict, GlobalEnumerations.IOCategory.STAGING);
                    dialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;

                   dialog.ShowDialog();
                   if (dialog.ActionType == GlobalEnumerations.MessageActionType.Overwrite)
                   {
                       returnValue = true;
                   }
                   else
                   {
                       returnValue = false;
                   }
                   break;

                default:
                   dialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.M024_UnknownError, GlobalEnumerations.IOCategory.STAGING);
                    dialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;

                   dialog.ShowDialog();
                    returnValue = false;
                   break;
            }

            dialog = null;
            return returnValue;
        }


        /// <summary>
        /// The panel moves one step forward (true) or back (false) and returns the step it landed
        /// on, which sets the buttons.
        /// </summary>
        private void NextButton_Click()
        {
            SFDPanel.Positions new_pos = staging_panel.BackNext (true);
            SetNavigationButtonEnableDisable(new_pos);
        }

        private void BackButton_Click()
        {
            SFDPanel.Positions new_pos = staging_panel.BackNext (false);
            SetNavigationButtonEnableDisable(new_pos);
        }




        /// <summary>
        /// NAMES_NOTES is the first step, so Back is off; LOAD_PRINT is the last, so Next is off;
        /// any other step, such as DEVICES, enables both.
        /// </summary>
        private void SetNavigationButtonEnableDisable(SFDPanel.Positions position)
        {
            switch (position)
            {
                case SFDPanel.Positions.NAMES_NOTES:
                    this.barControlButtons.btnBackWizard.IsEnabled = false;
                    this.barControlButtons.btnNextWizard.IsEnabled = true;
                    break;
                case SFDPanel.Positions.LOAD_PRINT:
                    this.barControlButtons.btnNextWizard.IsEnabled = false;
                    this.barControlButtons.btnBackWizard.IsEnabled = true;
                    break;
                default:
                    this.barControlButtons.btnNextWizard.IsEnabled = true;
                    this.barControlButtons.btnBackWizard.IsEnabled = true;
                    break;
            }
        }

        /// <summary>
        /// Leaves the wizard for summary view, unless a selected rule panel fails its configuration
        /// check. It hides the rule menu items, the wizard and the button bar, builds or refreshes
        /// the summary, shows plugin information from the first rule, and places the layout in the
        /// summary holder.
        /// </summary>
        private void DoneButton_Click()
        {

            if ((staging_panel.SelectedRulePanel != null) && !staging_panel.SelectedRulePanel.PopInvlidConfigFileMessage())
            {
                return;
            }

            this.barMainMenu.mnuAddRule.IsEnabled = false;
            this.barMainMenu.mnuAddRule.Visibility = Visibility.Collapsed;

            this.barMainMenu.mnuDropRule.IsEnabled = false;
            this.barMainMenu.mnuDropRule.Visibility = Visibility.Collapsed;

            this.grPackageConfigHosder.Visibility = Visibility.Collapsed;
            this.barControlButtons.Visibility = Visibility.Collapsed;
            this.gdStagSummaryholder.Visibility = Visibility.Visible;

            if (stagingSummaryViewLayOut == null)
            {
                stagingSummaryViewLayOut = new SummaryViewLayout();
                stagingSummaryViewLayOut.wizardStart += new SummaryViewLayout.WizarStart(stagingSummaryLayOut_wizardStart);
            }

            if (stagingSummaryItem == null)
            {
                // The stack panel is emptied first so the single summary item is its only child.
                this.stagingSummaryViewLayOut.smsConfigSummary.stkpnlSummaryItem.Children.Clear();
                stagingSummaryItem = new SummaryContentItem(staging_panel);
                stagingSummaryItem.Padding = new Thickness(10, 10, 10, 10);
                this.stagingSummaryViewLayOut.smsConfigSummary.stkpnlSummaryItem.Children.Add(stagingSummaryItem);
                stagingSummaryItem.StagingSummaryListViewAction += new SummaryContentItem.StagingSummaryListViewActions(stagingSummaryItem_STAGINGSummaryListViewAction);
            }
            else
            {
                stagingSummaryItem.Update();
            }

            // Only the first rule's plugin is shown; with no rules null is passed.
            if (staging_package.Rules.Count > 0)
            {
                stagingSummaryViewLayOut.UpdatePluginInfo(staging_package.Rules[0].Plugin);
            }
            else {
                stagingSummaryViewLayOut.UpdatePluginInfo(null);
            }

            // Clearing before adding matters because the same layout is reused on every Done, and
            // WPF refuses to add an element that already has a parent.
            this.gdStagSummaryholder.Children.Clear();
            this.gdStagSummaryholder.Children.Add(stagingSummaryViewLayOut);
        }

        /// <summary>
        /// A summary list entry reopens the wizard at that entry's step and resyncs Back and Next
        /// with the step the panel then reports.
        /// </summary>
        void stagingSummaryItem_STAGINGSummaryListViewAction(int ItemNumber)
        {
            stagingSummaryLayOut_wizardStart();
            this.staging_panel.ShowUI(ItemNumber);
            SetNavigationButtonEnableDisable(staging_panel.CurrentPosition);
        }

        private void CancelButton_Click()
        {
        }
        #endregion

    }
}
