/*
 * Groups the enumerations passed between the dialogs, views and managers: which load dialog to
 * open, which message to show and which button answered it, how a file operation ended, and where
 * a staging package goes. No member sets an explicit value, so values run from 0 in declaration
 * order, and inserting a member renumbers every member after it.
 */
namespace NGSolutionGlobals
{
    /// <summary>
    /// The enumerations shared by the views, the managers and the dialogs.
    /// </summary>
    public static class GlobalEnumerations
    {
        public enum LoadDialogType
        {
            SFDLoadInstructions,
            SFDPrintReports,
            CheckUpdate
        }

        public enum MessageDialogType
        {
            M020_FileExists,
            M021_InvalidXmlFormat,
            M022_IOError,
            M023_UnauthorizedAccess,
            M024_UnknownError,
            M093_PackageDropRule,
            M117_StagingPackageNotComplete,
            M118_StagingRuleNotComplete,
            M120_FileFLASHDRIVEFileConflict,
            M123_STGAddSMSRuleFailed,
            M124_NoScannerPluginsFound,
            rule_is_already_exist,
            Help,
            SMSPluginChangeWindow
        }

        public enum MessageActionType
        {
            Ok,
            Yes,
            No,
            Overwrite,
            Cancel
        }

        public enum IOReturnCodes
        {
            Success,
            FileExists,
            InvalidXmlFormat,
            IOError,
            UnAuthorizedAccess,
            UnknownError,
            FileFLASHDRIVEConflict
        }

        public enum IOCategory
        {
            STAGING
        }

        public enum StagingStorageType
        {
            File,
            Flashdrive
        }

        /// <summary>
        /// Automatic is the only member and so also the default value 0, which means a
        /// CheckForUpdatesInfo whose type is never set reports Automatic.
        /// </summary>
        public enum CheckForUpdatesType
        {
            Automatic
        }
    }
}
