/*
 * Lists the scanner plugins that can be selected for a package, using an SFDPluginSelectContent
 * hosted in grdSMSPluginSelectContent. The list is filled from the current family's plugin list,
 * or from the application manager's online scanner list in USB mode. RefreshPlugInList clears the
 * list and fills it for the active mode. An empty source raises NoPluginsError and builds nothing.
 * Item selections are forwarded as PluginSelected, and the back button raises BackButtonPressed.
 * Only the default constructor sets the help screen state. Only the two-argument constructor
 * stores the panel and the USB flag.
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
using System.Windows.Data;
using System.Collections.Generic;

namespace NGStagingFlashDriveView
{
    #region SFDSelectPlugin

    /// <summary>
    /// 
    /// $APP_VIEW: NGStagingFlashDriveView
    /// 
    /// A SFDSelectPlugin panel for the new configuration use workflow.
    /// It houses the list of scanner plugins, taken either from the current scanner family
    /// or from the scanners found online.
    /// </summary>
    public partial class SFDSelectPlugin : UserControl
    {
        #region Event Handlers
        public delegate void PluginSelectedDelegate(ScannerPlugIn SelectedItem);

        public delegate void NoPluginsErrorDelegate();

        public delegate void BackButtonPressDelegate();

        public event PluginSelectedDelegate PluginSelected;

        public event NoPluginsErrorDelegate NoPluginsError;

        public event BackButtonPressDelegate BackButtonPressed;

        #endregion

        #region Member Fields

        /// <summary>
        /// The hosted list control; both constructors add it to the grid and hook its selection
        /// event.
        /// </summary>
        SFDPluginSelectContent ucSelectPluginContent;

        /// <summary>
        /// Passed to every plugin item that is built; it stays null when the default constructor is
        /// used.
        /// </summary>
        SFDPanel sms_panel_ui_obj;

        ScannerFamily _CurrentFamily;

        /// <summary>
        /// Reset to 0 by ClearPlugInList and set to the source's plugin count on each refresh.
        /// </summary>
        Int32 _PluginCount;

        /// <summary>
        /// The last dictionary fetched in USB mode; only its Values are read here.
        /// </summary>
        private Dictionary<String, ScannerPlugIn> OnlinePlugins;

        private Boolean _IsUSB = false;

        /// <summary>
        /// Guards the Loaded handler so that its one-time work runs once, even if Loaded is raised
        /// again.
        /// </summary>
        private Boolean _IsLoaded = false;

        #endregion


        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SFDSelectPlugin()
        {
            InitializeComponent();
            ucSelectPluginContent = new SFDPluginSelectContent();
            grdSMSPluginSelectContent.Children.Add(ucSelectPluginContent);
            GenerateEventHandlers();
            this.Loaded += new RoutedEventHandler(SelectPlugin_Loaded);
            CreateHelpBinder();
        }

        public SFDSelectPlugin(bool isUSB, SFDPanel sms_panel_ui)
        {
            // The flag chooses the online list over the family list in RefreshPlugInList and
            // controls whether the help row and the not-my-scanner text are shown.
            this._IsUSB = isUSB;
            InitializeComponent();
            this.sms_panel_ui_obj = sms_panel_ui;
            ucSelectPluginContent = new SFDPluginSelectContent();
            grdSMSPluginSelectContent.Children.Add(ucSelectPluginContent);

            GenerateEventHandlers();
            this.Loaded += new RoutedEventHandler(SelectPlugin_Loaded);
        }
        #endregion

        #region Show HideHelpText

        public void ShowHelpText()
        {
            // Opens the first grid row to 85 units to reveal the help text; nothing here shrinks
            // it again.
            gdContent.RowDefinitions[0].Height = new GridLength(85);
        }

        /// <summary>
        /// This will toggle visibility for the not my scanner prompt
        /// </summary>
        public void ToggleHelpGuides()
        {
            // Visibility follows _IsUSB rather than flipping, so repeated calls give the same
            // result.
            if (this._IsUSB)
            {
                this.tbkNotMyScannerText.Visibility = Visibility.Visible;
            }
            else
            {
                this.tbkNotMyScannerText.Visibility = Visibility.Collapsed;
            }
        }

        #endregion

        #region Help Binding

        /// <summary>
        /// Creates the help binder.
        /// </summary>
        private void CreateHelpBinder()
        {
            // Records the help screen state for the current tab; this is called only from the
            // default constructor.
            NGHelpProvider.SetTabScreenState(NGHelpProvider.CurrentTab, HelpScreenState.NewConfigSelectModelType);
        }

        #endregion

        #region Event Handler Generation

        private void GenerateEventHandlers()
        {
            ucSelectPluginContent.PluginSelected += new SFDPluginSelectContent.PluginSelectedDelegate(ucSelectPluginContent_PluginSelected);
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Handles the SelectPlugin loaded event.
        /// </summary>
        /// 
        private void SelectPlugin_Loaded(object sender, RoutedEventArgs e)
        {
            // Once set, later Loaded events do nothing, so the help row is shown at most once
            // unless IsLoaded is reset.
            if (!_IsLoaded)
            {
                _IsLoaded = true;

                if (this._IsUSB)
                {
                    this.ShowHelpText();
                }
            }
        }

        #region RefreshPlugInList

        public void RefreshPlugInList(SMSPackage staging_package)
        {
            // Clearing first keeps a refresh from appending duplicates and resets PluginCount to
            // 0.
            this.ClearPlugInList();
            
            if (this._IsUSB)
            {
                this.RefreshUSBList(staging_package);
            }
            else
            {
                // With no current family, nothing is built and no error is raised, so the list
                // stays empty with a count of 0.
                if (CurrentFamily != null)
                {
                    // For a family with three plugins, the count becomes 3 and three items are
                    // built in list order; with none, the error event fires and the method
                    // returns.
                    PluginCount = CurrentFamily.ScannerPlugInList.Count;

                    //No plugins found aka no models for that particular scanner family
                    //We need to alert the user accordingly.

                    if (PluginCount == 0)
                    {
                        if (NoPluginsError != null)
                        {
                            NoPluginsError();
                        }
                        return;
                    }

                    for (int i = 0; i < CurrentFamily.ScannerPlugInList.Count; i++)
                    {
                        ucSelectPluginContent.BuildPluginItem(CurrentFamily.ScannerPlugInList[i], staging_package, sms_panel_ui_obj);
                    }
                }
            }
        }

        public void RefreshUSBList(SMSPackage staging_package)
        {
            // The plugin count is taken from the fetched dictionary, and zero entries raise
            // NoPluginsError.
            this.OnlinePlugins = ApplicationManager.GetManager().GetOnlineScannerList();
            this.PluginCount = this.OnlinePlugins.Count;

            if (this.PluginCount == 0)
            {
                if (this.NoPluginsError != null)
                {
                    this.NoPluginsError();
                }
                return;
            }

            if (this.OnlinePlugins != null)
            {
                foreach (ScannerPlugIn item in this.OnlinePlugins.Values)
                {
                    // Each item is built through the control's Dispatcher. Invoke waits until one
                    // build finishes before the loop moves on, and the closure receives the
                    // current item.
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(() =>
                    {
                        ucSelectPluginContent.BuildPluginItem(item, staging_package, sms_panel_ui_obj);
                    }));
                }
            }
        }

        /// <summary>
        /// This function removes all plugins from the ucSelectPlugin.
        /// </summary>
        public void ClearPlugInList()
        {
            // Empties the hosted list and resets the count together, so the two stay in step.
            ucSelectPluginContent.ClearPluginList();
            this.PluginCount = 0;
        }
        #endregion
        #endregion

        #region Events
        private void ucSelectPluginContent_PluginSelected(ScannerPlugIn SelectedItem)
        {
            // Raised only when there are subscribers.
            if (PluginSelected != null)
            {
                this.PluginSelected(SelectedItem);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Read by RefreshPlugInList in non-USB mode; it must be set before refreshing, or the list
        /// stays empty.
        /// </summary>
        public ScannerFamily CurrentFamily
        {
            get { return this._CurrentFamily; }
            set { this._CurrentFamily = value; }
        }

        /// <summary>
        /// Set by the refresh and clear methods; assigning it from outside does not change the
        /// list.
        /// </summary>
        public Int32 PluginCount
        {
            get { return this._PluginCount; }
            set { this._PluginCount = value; }
        }

        /// <summary>
        /// A change takes effect at the next refresh or ToggleHelpGuides call, but the Loaded work
        /// uses the value only once.
        /// </summary>
        public Boolean IsUSB
        {
            get { return this._IsUSB; }
            set { this._IsUSB = value; }
        }

        /// <summary>
        /// Setting this to false lets the next Loaded event show the help row again in USB mode.
        /// </summary>
        public Boolean IsLoaded
        {
            get { return this._IsLoaded; }
            set { this._IsLoaded = value; }
        }

        #endregion

        #region Website help buttons

        private void btnC4U_Click(object sender, RoutedEventArgs e)
        {
            // Opens the same modal check-for-updates popup as the family panel, set to Automatic.
            ConfigPopupDialog pd = new ConfigPopupDialog();
            CheckForUpdatesInfo cfu = new CheckForUpdatesInfo();
            cfu.UpdateType = GlobalEnumerations.CheckForUpdatesType.Automatic;
            pd.SetDialogDisplayType(GlobalEnumerations.LoadDialogType.CheckUpdate, cfu);
            pd.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            pd.ShowDialog();
            pd = null;
        }

        #endregion

        private void btnNewConfigBack_Click(object sender, RoutedEventArgs e)
        {
            // Raised only when there are subscribers.
            if (this.BackButtonPressed != null)
            {
                this.BackButtonPressed();
            }
        }

        

    }

    #endregion
}
