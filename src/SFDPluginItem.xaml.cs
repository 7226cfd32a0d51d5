using System;
using System.Windows.Controls;
using NGSolutionGlobals;
using NGDialogs;
using NGApplicationManager;

namespace NGStagingFlashDriveView
{
    public partial class SFDPluginItem : UserControl
    {
        /// <summary>
        /// Raised with the item's scanner plug-in when the button is clicked while the item is not
        /// already selected; listeners decide what selection means.
        /// </summary>
        public delegate void PluginSelectedDelegate(ScannerPlugIn SelectedItem);
        private PluginSelectedDelegate plugin_selected;

        /// <summary>
        /// Custom accessors store handlers in the private field plugin_selected so the click handler
        /// can test it for null before invoking.
        /// </summary>
        public event PluginSelectedDelegate PluginSelected
        {
            add
            {
                plugin_selected += value;
            }
            remove
            {
                plugin_selected -= value;
            }
        }

        private ScannerPlugIn _CurrentPlugin;
        private String modelList = "";

        public ScannerPlugIn CurrentPlugin
        {
            get { return _CurrentPlugin; }
            // The tooltip text is rebuilt only for a non-null, available plug-in; otherwise the
            // previous model list stays, and BuildPluginItem is not rerun, so the header, picture
            // and tooltip keep showing the old plug-in.
            set
            {
                _CurrentPlugin = value;
                if (value != null && value.IsAvailable)
                {
                    // Restarts the list so models never pile up across assignments; each model
                    // goes on its own indented line.
                    modelList = "Supported Models: ";
                    foreach (String model in value.Models)
                    {
                        modelList += System.Environment.NewLine + "    " + model;
                    }
                }
            }
        }

        private bool is_already_selected;
        private SFDPanel sms_panel_ui;
        private ScannerPlugIn scanner_plugin;

        #region Constructors

        public SFDPluginItem()
        {
            InitializeComponent();
        }

        public SFDPluginItem(ScannerPlugIn Plugin, bool IsAlreadySelected, SFDPanel sms_panel_ui_obj)
        {
            InitializeComponent();
            is_already_selected = IsAlreadySelected;
            sms_panel_ui = sms_panel_ui_obj;
            scanner_plugin = Plugin;

            // Same model-list rule as the CurrentPlugin setter, repeated because the backing field
            // is assigned directly below.
            if (!ReferenceEquals(Plugin, null) && Plugin.IsAvailable)
            {
                modelList = "Supported Models: ";
                foreach (String model in Plugin.Models)
                {
                    modelList += System.Environment.NewLine + "    " + model;
                }
            }

            this._CurrentPlugin = Plugin;

            if (this._CurrentPlugin != null)
            {
                // BuildPluginItem dereferences _CurrentPlugin, so it only runs for a non-null
                // plug-in.
                BuildPluginItem();
            }

            // sms_panel_ui_obj must not be null here, even when the plug-in is null. The item
            // leaves the panel's event when it is unloaded and joins it again when it is loaded.
            sms_panel_ui_obj.SelectedPluginsChanged += new SFDPanel.SelectedPluginsChangedDelegate(sms_panel_ui_obj_SelectedPluginsChanged);
            this.Unloaded += new System.Windows.RoutedEventHandler(SFDPluginItem_Unloaded);
            this.Loaded += new System.Windows.RoutedEventHandler(SFDPluginItem_Loaded);
        }

        #endregion

        /// <summary>
        /// Works out again whether a rule of the package holds this item's plug-in, matching by
        /// PluginName as btnSelecScannerPlugin_Click does; the rules are changed before this is raised.
        /// </summary>
        private void sms_panel_ui_obj_SelectedPluginsChanged(SFDPanel.PluginActions Action, ScannerPlugInVersion changed_plugin)
        {
            is_already_selected = sms_panel_ui.Staging_Package.Rules.Exists(delegate(SMSRule rule)
            {
                return !ReferenceEquals(rule.Plugin, null) && rule.Plugin.PluginName.Equals(scanner_plugin.LatestPlugIn.PluginName);
            });
        }

        private void SFDPluginItem_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            sms_panel_ui.SelectedPluginsChanged -= new SFDPanel.SelectedPluginsChangedDelegate(sms_panel_ui_obj_SelectedPluginsChanged);
        }

        /// <summary>
        /// Removes before adding, so the first Loaded after the constructor leaves one subscription.
        /// </summary>
        private void SFDPluginItem_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            sms_panel_ui.SelectedPluginsChanged -= new SFDPanel.SelectedPluginsChangedDelegate(sms_panel_ui_obj_SelectedPluginsChanged);
            sms_panel_ui.SelectedPluginsChanged += new SFDPanel.SelectedPluginsChangedDelegate(sms_panel_ui_obj_SelectedPluginsChanged);
        }

        #region Private Methods

        private void BuildPluginItem()
        {
            tbkHeader.Text = _CurrentPlugin.FullName;
            btnSelecScannerPlugin.ToolTip = modelList;
            imgPicture.Source = _CurrentPlugin.Picture;
            tbkDisabledText.Visibility = System.Windows.Visibility.Collapsed;
        }

        #endregion

        #region My Event Handlers

        private void tempVersion_PluginSelected(ScannerPlugInVersion SelectedItem)
        {
            // Invokes plugin_selected without a null check, so this throws if nothing has subscribed
            // to PluginSelected.
            plugin_selected(CurrentPlugin);
        }

        #endregion

        private bool _IsFirmwareListExanded;

        private void btnSelecScannerPlugin_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // An already-selected plug-in raises no PluginSelected; the duplicate-rule dialog
            // appears once per rule whose plug-in name matches, so several matching rules mean
            // several dialogs in a row.
            if (is_already_selected)
            {
                foreach (SMSRule rule in sms_panel_ui.Staging_Package.Rules)
                {
                    // Rules without a plug-in are skipped; matching goes by PluginName of the
                    // latest version, not by object identity.
                    if (!ReferenceEquals(rule.Plugin, null) && rule.Plugin.PluginName.Equals(scanner_plugin.LatestPlugIn.PluginName))             
                    {
                        MessageDialog MsgDialog = new NGDialogs.MessageDialog();
                        MsgDialog.SetMessageDialogType(NGSolutionGlobals.GlobalEnumerations.MessageDialogType.rule_is_already_exist, null);
                        MsgDialog.Owner = ApplicationManager.GetManager().MainWindowObject as System.Windows.Window;
                        MsgDialog.ShowDialog();
                    }
                }
            }
            else
            {
                if (plugin_selected != null)
                    plugin_selected(CurrentPlugin);
            }
        }
    }
}
