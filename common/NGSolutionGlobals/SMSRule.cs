/*
 * Holds one rule's settings as plain read-write state: the plug-in version it targets, whether
 * firmware download is on, four trigger switches and a trigger time. The properties check nothing.
 * A new rule starts with no plug-in, every switch off and a time of zero.
 */
using System;

namespace NGSolutionGlobals
{
    /// <summary>
    /// One rule of a package: the scanner plug-in it applies to, whether firmware is downloaded,
    /// and the triggers that start it.
    /// </summary>
    public class SMSRule
    {
        #region Private Variables
        /// <summary>
        /// Null means no scanner is chosen yet, which both SMSPackage.IsStagingPackageComplete and
        /// RulePanel.PopInvlidConfigFileMessage treat as an incomplete rule.
        /// </summary>
        private ScannerPlugInVersion plugin = null;
        private bool enable_firmware_download = false;
        private bool event_on_service_start = false;
        private bool event_on_scanner_connect = false;
        private bool event_on_package_download = false;
        private bool event_on_date_time = false;
        /// <summary>
        /// Zero is midnight; the time is kept whether or not EventOnDateTime is on.
        /// </summary>
        private TimeSpan event_time = TimeSpan.Zero;
        #endregion

        #region Properties
        /// <summary>
        /// RulePanel sets this to the latest version of the chosen plug-in and resets it to null
        /// when the user changes the scanner.
        /// </summary>
        public ScannerPlugInVersion Plugin
        {
            get { return this.plugin; }
            set { this.plugin = value; }
        }

        public bool EnableFirmwareDownload
        {
            get { return this.enable_firmware_download; }
            set { this.enable_firmware_download = value; }
        }

        public bool EventOnServiceStart
        {
            get { return this.event_on_service_start; }
            set { this.event_on_service_start = value; }
        }

        public bool EventOnScannerConnect
        {
            get { return this.event_on_scanner_connect; }
            set { this.event_on_scanner_connect = value; }
        }

        public bool EventOnPackageDownload
        {
            get { return this.event_on_package_download; }
            set { this.event_on_package_download = value; }
        }

        public bool EventOnDateTime
        {
            get { return this.event_on_date_time; }
            set { this.event_on_date_time = value; }
        }

        /// <summary>
        /// The time of day of the date/time trigger.
        /// </summary>
        public TimeSpan EventTime
        {
            get { return this.event_time; }
            set { this.event_time = value; }
        }
        #endregion
    }
}
