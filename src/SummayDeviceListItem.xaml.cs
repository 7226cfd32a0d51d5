using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGStagingFlashDriveView
{
    /// <summary>
    /// The summary row of one rule.
    /// </summary>
    public partial class SummayDeviceListItem : ListViewItem
    {
        private SMSRule sms_rule;

        public SummayDeviceListItem(SMSRule rule)
        {
            InitializeComponent();
            this.sms_rule = rule;
        }

        /// <summary>
        /// Shows the rule's scanner and whether it downloads firmware.
        /// </summary>
        public void Setup()
        {
            this.tbkScanner.Text = "Scanner: " + (this.sms_rule.Plugin == null ? "none chosen" : this.sms_rule.Plugin.FullName);
            this.tbkFirmwareDownload.Text = "Firmware download: " + (this.sms_rule.EnableFirmwareDownload ? "Enabled" : "Disabled");
        }
    }
}
