/*
 * Builds a stack of plugin item controls for a package and passes a selection made on any item out
 * through this control's own PluginSelected event. BuildPluginItem decides whether the package
 * already uses a plugin by comparing names against the package's rules. It then creates the item
 * with that flag and adds it to stkScannerPlugins. ClearPluginList empties the stack, and the
 * package from the most recent build call is kept in a field.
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
using System.Linq;

namespace NGStagingFlashDriveView
{
    #region SFDPluginSelectContent

    /// <summary>
    /// $APP_VIEW: NGStagingFlashDriveView
    /// 
    /// A SFDPluginSelectContent panel for the new configuration use workflow.
    /// 
    /// </summary>
    public partial class SFDPluginSelectContent : UserControl
    {
        /// <summary>
        /// Replaced on every BuildPluginItem call, so it holds the package given with the last item
        /// built.
        /// </summary>
        private SMSPackage staging_package_obj = null;

        #region Delegate

        public delegate void PluginSelectedDelegate(ScannerPlugIn SelectedItem);

        #endregion

        #region Event Handlers

        public event PluginSelectedDelegate PluginSelected;

        #endregion


        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SFDPluginSelectContent()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SelectPluginContent_Loaded);
        }

        private void SelectPluginContent_Loaded(object sender, RoutedEventArgs e)
        {

        }

        #endregion


        /// <summary>
        /// This function removes the items from the plugin
        /// list.
        /// </summary>
        public void ClearPluginList()
        {
            // Only the item controls are removed; the stored package stays until the next build
            // call replaces it.
            stkScannerPlugins.Children.Clear();
        }

        public void BuildPluginItem(ScannerPlugIn NewPlugin, SMSPackage staging_package, SFDPanel sms_panel_ui_obj)
        {
            this.staging_package_obj = staging_package;

            // True when any rule's plugin name equals the candidate's LatestPlugIn.PluginName.
            // Rules without a plugin are skipped, and the comparison is ordinal and
            // case-sensitive, so "Abc" against "abc" leaves the item unchecked.
            bool is_checked_out = false;
            foreach (SMSRule rule in staging_package.Rules)
            {
                if (!object.ReferenceEquals(rule.Plugin, null))
                {
                    if (rule.Plugin.PluginName.Equals(NewPlugin.LatestPlugIn.PluginName))
                        is_checked_out = true;
                }

            }

            SFDPluginItem ie_tempitem = new SFDPluginItem(NewPlugin, is_checked_out, sms_panel_ui_obj);
            // Every item's selection is routed through TempItem_PluginSelected, so subscribers of
            // this control hear about a click on any item.
            ie_tempitem.PluginSelected += new SFDPluginItem.PluginSelectedDelegate(TempItem_PluginSelected);
            stkScannerPlugins.Children.Add(ie_tempitem);
        }

        private void TempItem_PluginSelected(ScannerPlugIn SelectedItem)
        {
            // Passes the selected plugin on unchanged.
            PluginSelected(SelectedItem);
        }

       
    }

    #endregion
}
