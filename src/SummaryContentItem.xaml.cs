/*
 * Shows a summary of a staging package and lets the user pick one of its sections. Update copies
 * the package's name, notes, version, logging, execution mode and trigger captions into the view.
 * It then rebuilds lvSummaryList by keeping the fixed items at each end and inserting each rule
 * panel's summary item between them. Clicks on a section raise StagingSummaryListViewAction with
 * an SFDPanel position. Update reads both the package and the panel, so it needs the SFDPanel
 * constructor.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGStagingFlashDriveView
{
    public partial class SummaryContentItem : UserControl
    {
        /// <summary>
        /// The argument is the SFDPanel step of the summary section that was clicked: name and
        /// notes, logging, or execution mode and triggers.
        /// </summary>
        public delegate void StagingSummaryListViewActions(int ItemNumber);
        public event StagingSummaryListViewActions StagingSummaryListViewAction;
        
        /// <summary>
        /// Package whose fields Update shows; either non-default constructor sets it.
        /// </summary>
        private SMSPackage staging_package_obj;
        /// <summary>
        /// Holds the rule panels that Update lists. Only the SFDPanel constructor sets it, and
        /// Update reads it on every call.
        /// </summary>
        private SFDPanel staging_panel_uc_obj;

        public SummaryContentItem()
        {
            InitializeComponent();
        }

        public SummaryContentItem(SMSPackage staging_package)
            : this()
        {
            staging_package_obj = staging_package;
        }

        public SummaryContentItem(SFDPanel staging_panel_uc)
            : this()
        {
            staging_panel_uc_obj = staging_panel_uc;
            staging_package_obj = staging_panel_uc.Staging_Package;
            // Fills the view at once, since both the panel and its package are known here.
            Update();
        }

        /// <summary>
        /// Holds the last test passed to TriggerText, which hands it to Rules.Any.
        /// </summary>
        private Func<SMSRule, bool> ExecModeTest;

        #region OnACTHelperFunctions

        private bool OnTime(SMSRule rule)
        {
            return rule.EventOnDateTime;
        }

        private bool OnStart(SMSRule rule)
        {
            return rule.EventOnServiceStart;
        }

        private bool OnConnect(SMSRule rule)
        {
            return rule.EventOnScannerConnect;
        }

        private bool OnPackage(SMSRule rule)
        {
            return rule.EventOnPackageDownload;
        }
        #endregion

        public void Update()
        {
            // Each span is cleared before it is filled, so repeated Update calls replace the text
            // rather than append to it.
            spnConfigName.Inlines.Clear();
            spnConfigName.Inlines.Add(staging_package_obj.Name);
            spnNotes.Inlines.Clear();
            spnNotes.Inlines.Add(staging_package_obj.Notes);
            spnVersion.Inlines.Clear();
            spnVersion.Inlines.Add(staging_package_obj.Version);

            tbkLoggingStatus.Text = (staging_package_obj.EnableLogging ? "Enabled" : "Disabled");
            runExecutionMode.Text = staging_package_obj.ExecutionMode.Caption;
            spnAtivationTrigger.Inlines.Clear();
            // A trigger caption shows only when at least one rule has that trigger. For example,
            // if no rule has EventOnScannerConnect, runOnConnect becomes empty.
            runOnStart.Text = TriggerText(OnStart, "Service start  ");
            runOnConnect.Text = TriggerText(OnConnect, "Scanner connect  ");
            runOnPackage.Text = TriggerText(OnPackage, "Package download  ");
            runOnTime.Text = TriggerText(OnTime, "Time of day");

            // Keeps the first two and last two items and drops the rule items an earlier Update
            // inserted between them. For example, 7 items (2 + 3 rules + 2) become 4. With two or
            // fewer items, nothing is trimmed.
            if (lvSummaryList.Items.Count > 2)
            {
                object first_item = lvSummaryList.Items[0];
                object second_item = lvSummaryList.Items[1];
                object second_last_item = lvSummaryList.Items[lvSummaryList.Items.Count - 2];
                object last_item = lvSummaryList.Items[lvSummaryList.Items.Count - 1];

                lvSummaryList.Items.Clear();

                lvSummaryList.Items.Add(first_item);
                lvSummaryList.Items.Add(second_item);
                lvSummaryList.Items.Add(second_last_item);
                lvSummaryList.Items.Add(last_item);
            }

            // Inserts each rule panel's summary item at index r + 2, so the rules keep their panel
            // order after the two leading items. For example, three rules land at 2, 3 and 4.
            // Setup runs on each item before it is inserted.
            for (int r = 0; r < staging_panel_uc_obj.pnlRuleContainer.Children.Count; r++)
            {
                SummayDeviceListItem summary_item_obj = (staging_panel_uc_obj.pnlRuleContainer.Children[r] as RulePanel).summary_list_item;
                summary_item_obj.Setup();
                lvSummaryList.Items.Insert(r + 2, summary_item_obj);
            }
        }

        /// <summary>
        /// The caption when any rule of the package has the trigger that test checks, else "".
        /// </summary>
        private String TriggerText(Func<SMSRule, bool> test, String caption)
        {
            ExecModeTest = test;
            return (staging_package_obj.Rules.Any(ExecModeTest) ? caption : "");
        }

        #region Wizard Summary ListViewItem Even Handlers

        /// <summary>
        /// Pressing anywhere on the list item acts as a click on its button. The Preview event
        /// tunnels, so it fires before child controls handle the mouse.
        /// </summary>
        private void lviSmsNameNotes_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            btnChangeFileNameNotes_Click(sender, e);
        }

        private void btnChangeFileNameNotes_Click(object sender, RoutedEventArgs e)
        {
            // Raised only when the event has a subscriber; the argument is the Positions value
            // cast to int.
            if (StagingSummaryListViewAction != null)
            {
                StagingSummaryListViewAction((int)SFDPanel.Positions.NAMES_NOTES);
            }
        }

        private void lviLogging_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            btnLogging_Click(sender, e);
        }

        private void btnLogging_Click(object sender, RoutedEventArgs e)
        {
            if (StagingSummaryListViewAction != null)
            {
                StagingSummaryListViewAction((int)SFDPanel.Positions.LOGS);
            }
        }

        private void lviActivationTrigger_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            btnActivationTrigger_Click(sender, e);
        }

        private void btnActivationTrigger_Click(object sender, RoutedEventArgs e)
        {
            if (StagingSummaryListViewAction != null)
            {
                StagingSummaryListViewAction((int)SFDPanel.Positions.ACTIVATION_TRIGGER);
            }
        }
        #endregion
    }
}
