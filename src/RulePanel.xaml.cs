/*
 * Shows one rule of the package inside a content control that moves between three views: the
 * scanner families, the plug-ins of a family, and the models of the chosen plug-in. Choosing a
 * plug-in stores its latest version in the rule and reports Added to the owning SFDPanel. Changing
 * the scanner clears the rule's plug-in, reports Removed and returns to the families. The firmware
 * check box writes straight into the rule. A mouse press anywhere in the panel makes it the
 * selected rule of the SFDPanel.
 */
using System.Windows;
using System.Windows.Controls;

using NGApplicationManager;
using NGDialogs;
using NGSolutionGlobals;

namespace NGStagingFlashDriveView
{
    /// <summary>
    /// One rule of the package: its scanner, chosen through the family and plug-in lists, and its
    /// firmware download.
    /// </summary>
    public partial class RulePanel : UserControl
    {
        #region Member Fields
        /// <summary>
        /// Built from the rule once, when the panel is constructed.
        /// </summary>
        public SummayDeviceListItem summary_list_item;

        private SMSRule sms_rule;
        private SFDPanel sfd_panel;
        #endregion

        #region Constructors
        /// <summary>
        /// A rule that already has a plug-in of the catalogue opens on its model view; any other
        /// opens on the scanner families.
        /// </summary>
        public RulePanel(SMSRule rule, SFDPanel panel)
        {
            InitializeComponent();
            this.sms_rule = rule;
            this.sfd_panel = panel;
            this.summary_list_item = new SummayDeviceListItem(rule);
            this.chkFirmwareDownload.IsChecked = rule.EnableFirmwareDownload;

            // The stored version is looked up again by PluginName, so the model view shows the
            // catalogue's entry. A rule without a plug-in, or one whose name the lookup returns
            // null for, starts on the family list.
            ScannerPlugIn plugin = (rule.Plugin == null ? null : ApplicationManager.GetManager().FindPlugIn(rule.Plugin.PluginName));
            if (plugin != null)
            {
                this.ShowScannerModel(plugin);
            }
            else
            {
                this.ShowScannerFamilies();
            }
        }
        #endregion

        public SMSRule Rule
        {
            get { return this.sms_rule; }
        }

        /// <summary>
        /// True when the rule has a plug-in; otherwise shows the incomplete-rule message.
        /// </summary>
        public bool PopInvlidConfigFileMessage()
        {
            // Only the presence of a plug-in is tested here; IsAvailable is not, unlike
            // SMSPackage.IsStagingPackageComplete.
            if (this.sms_rule.Plugin != null)
            {
                return true;
            }

            ShowMessage(GlobalEnumerations.MessageDialogType.M118_StagingRuleNotComplete);
            return false;
        }

        #region Scanner Choice
        private void ShowScannerFamilies()
        {
            // Every call builds a new family view with fresh handlers and replaces the previous
            // content, so the Back button of the plug-in view lands on a new view.
            SFDSelectFamily family_view = new SFDSelectFamily(ApplicationManager.GetManager().GetOnlineScannerList().Count);
            family_view.ScannerFamilySelected += new SFDSelectFamily.ScannerFamilySelectedDelegate(family_view_ScannerFamilySelected);
            this.ccRuleContent.Content = family_view;
        }

        /// <summary>
        /// A null family stands for the connected scanners.
        /// </summary>
        private void family_view_ScannerFamilySelected(ScannerFamily SelectedItem)
        {
            // The first argument is true exactly when no family was picked, which is the
            // connected-scanners case.
            SFDSelectPlugin plugin_view = new SFDSelectPlugin(SelectedItem == null, this.sfd_panel);
            plugin_view.CurrentFamily = SelectedItem;
            plugin_view.PluginSelected += new SFDSelectPlugin.PluginSelectedDelegate(plugin_view_PluginSelected);
            plugin_view.BackButtonPressed += new SFDSelectPlugin.BackButtonPressDelegate(ShowScannerFamilies);
            plugin_view.NoPluginsError += new SFDSelectPlugin.NoPluginsErrorDelegate(plugin_view_NoPluginsError);
            this.ccRuleContent.Content = plugin_view;
            // The refresh runs after the view is in place and all three handlers are attached, so
            // a NoPluginsError raised during it already reaches this panel.
            plugin_view.RefreshPlugInList(this.sfd_panel.Staging_Package);
        }

        private void plugin_view_PluginSelected(ScannerPlugIn SelectedItem)
        {
            // The rule stores the plug-in's latest version rather than the list item itself, and
            // it is set before the event is raised so that listeners reading the rule see the new
            // choice.
            this.sms_rule.Plugin = SelectedItem.LatestPlugIn;
            this.sfd_panel.OnSelectedPluginsChanged(SFDPanel.PluginActions.Added, this.sms_rule.Plugin);
            this.ShowScannerModel(SelectedItem);
        }

        private void plugin_view_NoPluginsError()
        {
            ShowMessage(GlobalEnumerations.MessageDialogType.M124_NoScannerPluginsFound);
        }

        private void ShowScannerModel(ScannerPlugIn plugin)
        {
            SFDSupportedScannerModelView model_view = new SFDSupportedScannerModelView(plugin);
            model_view.PluginChanged += new SFDSupportedScannerModelView.ChangePlugin(model_view_PluginChanged);
            this.ccRuleContent.Content = model_view;
        }

        private void model_view_PluginChanged()
        {
            // The old version is kept before the rule is cleared, so the Removed event names the
            // plug-in that was actually in use.
            ScannerPlugInVersion old_plugin = this.sms_rule.Plugin;
            this.sms_rule.Plugin = null;
            this.sfd_panel.OnSelectedPluginsChanged(SFDPanel.PluginActions.Removed, old_plugin);
            this.ShowScannerFamilies();
        }
        #endregion

        #region Event Handlers
        private void RulePanel_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // PreviewMouseDown tunnels from the top down, so pressing on any child control selects
            // this rule before that control handles the press.
            this.sfd_panel.SelectRulePanel(this);
        }

        private void chkFirmwareDownload_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool; comparing it with true turns an indeterminate state
            // into false.
            this.sms_rule.EnableFirmwareDownload = (this.chkFirmwareDownload.IsChecked == true);
        }

        private void btnRemoveRule_Click(object sender, RoutedEventArgs e)
        {
            // The remove button is visible only while the package holds more than one rule,
            // because SFDPanel.UpdateDropRule collapses it otherwise.
            this.sfd_panel.MasterView.DropRule_Click(this);
        }
        #endregion

        /// <summary>
        /// ShowDialog blocks until the message is closed; Owner stays null when MainWindowObject is
        /// not a Window.
        /// </summary>
        private static void ShowMessage(GlobalEnumerations.MessageDialogType type)
        {
            MessageDialog dialog = new MessageDialog();
            dialog.SetMessageDialogType(type, null);
            dialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            dialog.ShowDialog();
        }
    }
}
