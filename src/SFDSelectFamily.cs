/*
 * Puts an SFDSelectFamilyContent inside ucSelectedFamilyContent and raises its own
 * ScannerFamilySelected whenever the content reports a chosen family. Both constructors create the
 * content, with the second passing a device count through to it. Both then wire the content's
 * event and attach an empty handler to this control's event before showing the content. A separate
 * button opens the check-for-updates popup.
 */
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

namespace NGStagingFlashDriveView
{
    #region SFDSelectFamily

    /// <summary>
    /// 
    /// $APP_VIEW: NGStagingFlashDriveView
    /// 
    /// A SelectFamily panel for the new configuration use workflow.
    /// It hosts the scanner family content and raises ScannerFamilySelected
    /// when the user selects a scanner family.
    /// </summary>
    public partial class SFDSelectFamily : UserControl
    {
        #region Event Handlers

        public event ScannerFamilySelectedDelegate ScannerFamilySelected;

        public delegate void ScannerFamilySelectedDelegate(ScannerFamily SelectedItem);

        #endregion

        #region Member Fields

        /// <summary>
        /// The hosted content control; it is created in each constructor before its event is wired.
        /// </summary>
        SFDSelectFamilyContent stagFlashDrSelectFamilyContent;

        #endregion

        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SFDSelectFamily()
        {
            InitializeComponent();

            stagFlashDrSelectFamilyContent = new SFDSelectFamilyContent();

            GenerateEventHandlers();

            // The empty handler keeps ScannerFamilySelected from being null, so raising it in
            // ucSelectedFamilyContent_ScannerFamilySelected needs no null check.
            this.ScannerFamilySelected += delegate(ScannerFamily SelectedItem) { };
            ucSelectedFamilyContent.Content = stagFlashDrSelectFamilyContent;
        }

        /// <summary>
        /// This constructor does not chain to the default one, so it repeats the same steps and
        /// differs only in passing DeviceCount to the content.
        /// </summary>
        public SFDSelectFamily(int DeviceCount)
        {
            InitializeComponent();

            stagFlashDrSelectFamilyContent = new SFDSelectFamilyContent(DeviceCount);

            GenerateEventHandlers();

            this.ScannerFamilySelected += delegate(ScannerFamily SelectedItem) { };
            ucSelectedFamilyContent.Content = stagFlashDrSelectFamilyContent;
        }

        #endregion


        #region Event Handler Generation

        private void GenerateEventHandlers()
        {
            // This must run after the content is created so that its selections reach this
            // control.
            stagFlashDrSelectFamilyContent.ScannerFamilySelected += new SFDSelectFamilyContent.ScannerFamilySelectedDelegate(ucSelectedFamilyContent_ScannerFamilySelected);
        }

        #endregion

        #region UCSelectedFamilyContent

        private void ucSelectedFamilyContent_ScannerFamilySelected(ScannerFamily SelectedItem)
        {
            // Passes the chosen family to every subscriber, including the empty handler added in
            // the constructor.
            ScannerFamilySelected(SelectedItem);
        }

        #endregion

        private void btnC4U_Click(object sender, RoutedEventArgs e)
        {
            // Shows the config popup in check-update mode with the update type set to Automatic,
            // modal over the main window.
            ConfigPopupDialog pd = new ConfigPopupDialog();
            CheckForUpdatesInfo cfu = new CheckForUpdatesInfo();
            cfu.UpdateType = GlobalEnumerations.CheckForUpdatesType.Automatic;
            pd.SetDialogDisplayType(GlobalEnumerations.LoadDialogType.CheckUpdate, cfu);
            pd.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            pd.ShowDialog();
            // This clears only the local reference once the dialog has closed.
            pd = null;
        }

    }

    #endregion
}
