/*
 * Hosts a five-step wizard over the master view's staging package and shows exactly one step at a
 * time, selected by the integer value of Positions. It keeps one RulePanel per rule in
 * pnlRuleContainer and tracks which panel is selected. After each add or remove it updates whether
 * a rule may be dropped. RulePanels call back into it to report selection and plug-in changes,
 * which it raises as events. Saving, loading instructions and printing are handed on to the master
 * view.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using NGSolutionGlobals;

namespace NGStagingFlashDriveView
{
    /// <summary>
    /// The five-step wizard of a staging package, hosted by SFDMasterView.
    /// </summary>
    public partial class SFDPanel : UserControl
    {
        #region Enums, Delegates and Events
        /// <summary>
        /// The values 0 to 4 index the steps array in ShowUI and match the Tag values of the main
        /// link buttons, so the order of these members must follow the on-screen steps.
        /// </summary>
        public enum Positions
        {
            NAMES_NOTES,
            DEVICES,
            LOGS,
            ACTIVATION_TRIGGER,
            LOAD_PRINT
        }

        public enum PluginActions
        {
            Added,
            Removed
        }

        public delegate void ClickMainLinkHandler(object sender, RuleCategoryArgs rparam);
        public delegate void RuleItemClickHandler(object sender, RuleDataArgs rdata);
        public delegate void SelectedPluginsChangedDelegate(PluginActions Action, ScannerPlugInVersion changed_plugin);

        public event ClickMainLinkHandler MainLinkClick;
        public event RuleItemClickHandler RuleItemClick;
        /// <summary>
        /// Raised with Added when a RulePanel takes a plug-in, and with Removed when a plug-in is
        /// changed or its rule is dropped.
        /// </summary>
        public event SelectedPluginsChangedDelegate SelectedPluginsChanged;
        #endregion

        #region Private Variables
        private SFDMasterView master_view = null;
        private SMSPackage staging_package = null;
        private Positions current_position = Positions.NAMES_NOTES;
        private RulePanel selected_rule_panel = null;
        #endregion

        #region Constructors
        public SFDPanel(SFDMasterView master)
        {
            InitializeComponent();
            this.master_view = master;
            // The master view must already hold its package, because every later step of the
            // constructor reads it.
            this.staging_package = master.Staging_Package;

            this.ccNamesNotes.Content = new SFDRuleData(this.staging_package);
            this.chkEnableLogging.IsChecked = this.staging_package.EnableLogging;
            // ItemsSource is set before SelectedItem so the package's mode can be found among
            // Modes; ExecutionMode does not override Equals, so the match is by reference.
            this.cmbExecutionMode.ItemsSource = ExecutionMode.Modes;
            this.cmbExecutionMode.SelectedItem = this.staging_package.ExecutionMode;

            foreach (SMSRule rule in this.staging_package.Rules)
            {
                // The first panel added becomes the selected one, because nothing is selected yet.
                this.AddRulePanel(rule);
            }
            this.UpdateDropRule();
            this.ShowUI((int)Positions.NAMES_NOTES);
        }
        #endregion

        #region Properties
        public SFDMasterView MasterView
        {
            get { return this.master_view; }
        }

        public SMSPackage Staging_Package
        {
            get { return this.staging_package; }
        }

        public Positions CurrentPosition
        {
            get { return this.current_position; }
        }

        public RulePanel SelectedRulePanel
        {
            get { return this.selected_rule_panel; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Moves one step forward or back, within the first and last step, and returns the step.
        /// </summary>
        public Positions BackNext(bool next)
        {
            // Example: at LOAD_PRINT (4), next gives 5, which is outside the range, so nothing
            // changes and LOAD_PRINT is returned; from NAMES_NOTES, back gives -1 with the same
            // outcome.
            int position = (int)this.current_position + (next ? 1 : -1);
            if (position >= (int)Positions.NAMES_NOTES && position <= (int)Positions.LOAD_PRINT)
            {
                this.ShowUI(position);
            }
            return this.current_position;
        }

        public void ShowUI(int position)
        {
            this.current_position = (Positions)position;
            // Position 2, for example, makes stkLogs visible and collapses the other four steps;
            // the method has no range check, so callers pass 0 to 4.
            UIElement[] steps = new UIElement[] { this.ccNamesNotes, this.stkDevices, this.stkLogs, this.stkActivationTrigger, this.stkLoadPrint };
            for (int s = 0; s < steps.Length; s++)
            {
                steps[s].Visibility = (s == position ? Visibility.Visible : Visibility.Collapsed);
            }

            if (this.current_position == Positions.ACTIVATION_TRIGGER)
            {
                // Triggers are rebuilt each time this step opens, so they follow rules and
                // plug-ins changed on other steps.
                this.BuildTriggers();
            }
        }

        /// <summary>
        /// Only the panel is added here; the rule must already be in the package, as
        /// SMSPackage.AddNewRule puts it, because UpdateDropRule counts the package's rules.
        /// </summary>
        public void AddNewRule(SMSRule rule)
        {
            this.ShowUI((int)Positions.DEVICES);
            // AddRulePanel selects only when nothing is selected, so the explicit call moves the
            // selection to the new rule.
            this.SelectRulePanel(this.AddRulePanel(rule));
            this.UpdateDropRule();
        }

        /// <summary>
        /// Removes the selected rule.
        /// </summary>
        public void RemoveRule()
        {
            if (this.selected_rule_panel != null)
            {
                this.RemoveRule(this.selected_rule_panel);
            }
        }

        /// <summary>
        /// Example: removing the selected second panel of three selects the first; removing the
        /// last remaining panel leaves nothing selected.
        /// </summary>
        public void RemoveRule(RulePanel rule_panel)
        {
            this.staging_package.Rules.Remove(rule_panel.Rule);
            this.pnlRuleContainer.Children.Remove(rule_panel);
            if (rule_panel.Rule.Plugin != null)
            {
                this.OnSelectedPluginsChanged(PluginActions.Removed, rule_panel.Rule.Plugin);
            }

            if (this.selected_rule_panel == rule_panel)
            {
                this.selected_rule_panel = null;
                if (this.pnlRuleContainer.Children.Count > 0)
                {
                    this.SelectRulePanel(this.pnlRuleContainer.Children[0] as RulePanel);
                }
            }
            this.UpdateDropRule();
        }

        /// <summary>
        /// Marks the panel as the selected rule and reports it.
        /// </summary>
        public void SelectRulePanel(RulePanel rule_panel)
        {
            // The old panel's border goes back to 1 before the new one gets 3; selecting the same
            // panel again still raises RuleItemClick.
            if (this.selected_rule_panel != null)
            {
                this.selected_rule_panel.bdRule.BorderThickness = new Thickness(1);
            }
            this.selected_rule_panel = rule_panel;
            rule_panel.bdRule.BorderThickness = new Thickness(3);

            if (RuleItemClick != null)
                RuleItemClick(this, new RuleDataArgs(rule_panel.Rule));
        }

        public void OnSelectedPluginsChanged(PluginActions action, ScannerPlugInVersion changed_plugin)
        {
            if (SelectedPluginsChanged != null)
                SelectedPluginsChanged(action, changed_plugin);
        }

        private RulePanel AddRulePanel(SMSRule rule)
        {
            RulePanel rule_panel = new RulePanel(rule, this);
            this.pnlRuleContainer.Children.Add(rule_panel);
            if (this.selected_rule_panel == null)
            {
                this.SelectRulePanel(rule_panel);
            }
            return rule_panel;
        }

        /// <summary>
        /// A rule can be dropped only while the package holds more than one.
        /// </summary>
        private void UpdateDropRule()
        {
            // With a single rule, the menu item is disabled and every remove button is collapsed,
            // so the interface cannot empty the package.
            bool can_drop = (this.staging_package.Rules.Count > 1);
            this.master_view.barMainMenu.mnuDropRule.IsEnabled = can_drop;
            // The foreach casts each child to RulePanel, so the container must hold nothing else.
            foreach (RulePanel rule_panel in this.pnlRuleContainer.Children)
            {
                rule_panel.btnRemoveRule.Visibility = (can_drop ? Visibility.Visible : Visibility.Collapsed);
            }
        }

        /// <summary>
        /// One group a rule: its four triggers and the time of the date/time trigger.
        /// </summary>
        private void BuildTriggers()
        {
            this.stkTriggers.Children.Clear();
            // Groups are numbered from 1 in package order; the post-increment in the header uses
            // the current number and then advances it.
            int rule_number = 1;
            foreach (SMSRule rule in this.staging_package.Rules)
            {
                StackPanel triggers = new StackPanel();
                // Each delegate writes straight into its rule, so changes take effect with no
                // separate apply step.
                triggers.Children.Add(TriggerCheckBox("On service start", rule.EventOnServiceStart, delegate(bool value) { rule.EventOnServiceStart = value; }));
                triggers.Children.Add(TriggerCheckBox("On scanner connect", rule.EventOnScannerConnect, delegate(bool value) { rule.EventOnScannerConnect = value; }));
                triggers.Children.Add(TriggerCheckBox("On package download", rule.EventOnPackageDownload, delegate(bool value) { rule.EventOnPackageDownload = value; }));
                triggers.Children.Add(TriggerCheckBox("At a time of day", rule.EventOnDateTime, delegate(bool value) { rule.EventOnDateTime = value; }));
                triggers.Children.Add(new TimePicker(rule));

                GroupBox group = new GroupBox();
                group.Header = "Rule " + rule_number++ + ": " + (rule.Plugin == null ? "no scanner chosen" : rule.Plugin.FullName);
                group.Content = triggers;
                this.stkTriggers.Children.Add(group);
            }
        }

        /// <summary>
        /// Setting IsChecked in code raises no Click, so the initial value is not written back; on
        /// a user click, the handler reads the state after the toggle.
        /// </summary>
        private static CheckBox TriggerCheckBox(String caption, bool value, Action<bool> set_value)
        {
            CheckBox check_box = new CheckBox();
            check_box.Content = caption;
            check_box.IsChecked = value;
            check_box.Click += delegate(object sender, RoutedEventArgs e) { set_value(check_box.IsChecked == true); };
            return check_box;
        }
        #endregion

        #region Event Handlers
        private void btnMainLink_Click(object sender, RoutedEventArgs e)
        {
            // Each main link button's Tag must convert to a step number from 0 to 4. The event is
            // raised after ShowUI, so it carries the step just shown.
            this.ShowUI(Convert.ToInt32(((Button)sender).Tag));
            if (MainLinkClick != null)
                MainLinkClick(this, new RuleCategoryArgs(this.current_position));
        }

        private void chkEnableLogging_Click(object sender, RoutedEventArgs e)
        {
            this.staging_package.EnableLogging = (this.chkEnableLogging.IsChecked == true);
        }

        private void cmbExecutionMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // If the selection is not an ExecutionMode, for example when it is cleared, the as
            // cast gives null and the package mode becomes null.
            this.staging_package.ExecutionMode = this.cmbExecutionMode.SelectedItem as ExecutionMode;
        }

        private void btnSaveToFlashDrive_Click(object sender, RoutedEventArgs e)
        {
            // The same action can also be started from the main menu.
            this.master_view.SaveSTAGINGtoFlashDriveFile_Click();
        }

        private void btnLoadingInstructions_Click(object sender, RoutedEventArgs e)
        {
            this.master_view.StagLoadingInstructions_Clicked();
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            this.master_view.PrintSTAGING_Click();
        }
        #endregion
    }
}
