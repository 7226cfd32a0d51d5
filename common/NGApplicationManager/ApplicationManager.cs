/*
 * A lazily created singleton that windows and dialogs share. It wraps an SFDManager for saving,
 * opening and checking package files, and keeps an in-memory, most-recent-first list of
 * successfully saved files. The plug-in catalogue is read from the file named by CATALOGUE_SETTING
 * on first request and then cached. Opening packages, finding plug-ins, matching attached scanners
 * and comparing an update source all use that cached list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using NGScannerDriver;
using NGSFDManager;
using NGSolutionGlobals;

namespace NGApplicationManager
{
    /// <summary>
    /// The one manager of the program: settings, the plug-in catalogue, the package files and the
    /// recent files.
    /// </summary>
    public class ApplicationManager
    {
        /// <summary>
        /// XPaths into the settings document. Their values are file paths relative to the program
        /// folder, resolved through Resources.GetSettingPath.
        /// </summary>
        public const String CATALOGUE_SETTING = "/appconfig/settings/plugins/catalogue";
        public const String UPDATE_SOURCE_SETTING = "/appconfig/settings/plugins/updates";
        public const String FEATURE_MATRIX_SETTING = "/appconfig/settings/help/featurematrix";

        #region Private Variables
        /// <summary>
        /// The single instance, created on the first GetManager call.
        /// </summary>
        private static ApplicationManager manager = null;

        private ApplicationResources resources = new ApplicationResources();
        private SFDManager sfd_manager = new SFDManager();
        /// <summary>
        /// The shared package that GetSFDPackage creates on demand. Packages from OpenSFDPackage
        /// are handed to the caller and are not stored here.
        /// </summary>
        private SMSPackage sfd_package = null;
        /// <summary>
        /// Stays null until GetScannerFamilyList reads the catalogue successfully, then holds it
        /// for the rest of the run.
        /// </summary>
        private List<ScannerFamily> scanner_families = null;
        /// <summary>
        /// Held in memory only, so it starts empty on every run.
        /// </summary>
        private List<String> recent_files = new List<String>();
        private object main_window = null;
        #endregion

        private ApplicationManager()
        {
        }

        public static ApplicationManager GetManager()
        {
            if (manager == null)
            {
                manager = new ApplicationManager();
            }
            return manager;
        }

        #region Properties
        /// <summary>
        /// The main window; the start sets it, and dialogs take it as their owner.
        /// </summary>
        public object MainWindowObject
        {
            get { return this.main_window; }
            set { this.main_window = value; }
        }

        public ApplicationResources Resources
        {
            get { return this.resources; }
        }

        /// <summary>
        /// The files saved in this run, the latest first.
        /// </summary>
        public List<String> RecentFiles
        {
            get { return this.recent_files; }
        }
        #endregion

        #region Packages
        public SMSPackage GetSFDPackage()
        {
            if (this.sfd_package == null)
            {
                this.sfd_package = new SMSPackage();
            }
            return this.sfd_package;
        }

        public GlobalEnumerations.IOReturnCodes SaveSFDPackage(SMSPackage package, String filename)
        {
            GlobalEnumerations.IOReturnCodes result = this.sfd_manager.SavePackage(package, filename);
            if (result == GlobalEnumerations.IOReturnCodes.Success)
            {
                // Remove followed by Insert at 0 moves a listed file to the front instead of
                // duplicating it: saving a when the list is [b, a] gives [a, b]. The match is an
                // exact string comparison, so paths differing only in case count as two entries.
                this.recent_files.Remove(filename);
                this.recent_files.Insert(0, filename);
            }
            return result;
        }

        public GlobalEnumerations.IOReturnCodes OpenSFDPackage(String filename, out SMSPackage package)
        {
            // The catalogue is read before SFDManager's own error handling runs. A catalogue that
            // can't be loaded therefore surfaces as an exception from this call, not as a return
            // code.
            return this.sfd_manager.OpenPackage(filename, this.GetScannerFamilyList(), out package);
        }

        public GlobalEnumerations.IOReturnCodes IsSFDFolderExist(SMSPackage package, String filename)
        {
            return this.sfd_manager.IsSFDFolderExist(package, filename);
        }

        public Scanner GetSFDScannerDOM(SMSPackage package)
        {
            return this.sfd_manager.GetScannerDOM(package);
        }
        #endregion

        #region Scanners
        /// <summary>
        /// The root paths of the removable drives that are ready.
        /// </summary>
        public List<String> GetRemovableFlashDriveList()
        {
            List<String> drives = new List<String>();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                // Drives that are not ready, such as a reader with no media, are skipped.
                if (drive.DriveType == DriveType.Removable && drive.IsReady)
                {
                    drives.Add(drive.RootDirectory.FullName);
                }
            }
            return drives;
        }

        /// <summary>
        /// The plug-ins of the attached scanners, keyed by PluginName; models the catalogue does
        /// not know are left out.
        /// </summary>
        public Dictionary<String, ScannerPlugIn> GetOnlineScannerList()
        {
            Dictionary<String, ScannerPlugIn> online_plugins = new Dictionary<String, ScannerPlugIn>();
            // Every attached model is checked against every plug-in of every family. Keying by
            // PluginName means a plug-in matched by several attached models appears once, and a
            // later match with the same name replaces an earlier one.
            foreach (String model in ScannerDriver.GetAttachedScannerModels())
            {
                foreach (ScannerFamily family in this.GetScannerFamilyList())
                {
                    foreach (ScannerPlugIn plugin in family.ScannerPlugInList)
                    {
                        if (plugin.Models.Contains(model))
                        {
                            online_plugins[plugin.LatestPlugIn.PluginName] = plugin;
                        }
                    }
                }
            }
            return online_plugins;
        }

        /// <summary>
        /// The plug-in catalogue, read once.
        /// </summary>
        public List<ScannerFamily> GetScannerFamilyList()
        {
            if (this.scanner_families == null)
            {
                // A missing setting makes Path.Combine throw, and an unreadable file makes Load
                // throw. In either case the field stays null, so the next call tries again.
                this.scanner_families = ReadScannerFamilies(this.resources.GetSettingPath(CATALOGUE_SETTING));
            }
            return this.scanner_families;
        }

        /// <summary>
        /// The plug-ins of the update source that are not installed, or whose version is higher
        /// than the installed latest. A source that can't be read gives its IO code.
        /// </summary>
        public GlobalEnumerations.IOReturnCodes GetPlugInUpdates(String source, out List<ScannerPlugInVersion> updates)
        {
            // Assigned before the try, so callers get a non-null list even when the code is not
            // Success.
            updates = new List<ScannerPlugInVersion>();
            try
            {
                foreach (ScannerFamily family in ReadScannerFamilies(source))
                {
                    foreach (ScannerPlugIn offered in family.ScannerPlugInList)
                    {
                        // The local catalogue is read here as well, so a failure to read it is
                        // also caught below and turned into a code.
                        ScannerPlugIn installed = this.FindPlugIn(offered.LatestPlugIn.PluginName);
                        // An offer is listed if it is not installed or is strictly newer. For
                        // example, 2.1.0 beats an installed 2.0.5 because Version compares
                        // component by component, while an equal version is skipped.
                        if (installed == null || offered.LatestPlugIn.Version > installed.LatestPlugIn.Version)
                        {
                            updates.Add(offered.LatestPlugIn);
                        }
                    }
                }
                return GlobalEnumerations.IOReturnCodes.Success;
            }
            catch (Exception e)
            {
                return SFDManager.ToReturnCode(e);
            }
        }

        public ScannerPlugIn FindPlugIn(String plugin_name)
        {
            return SFDManager.FindPlugIn(this.GetScannerFamilyList(), plugin_name);
        }

        /// <summary>
        /// Reads a catalogue file: family elements holding plugin elements holding version
        /// elements, each version with its model elements. Picture files are relative to it.
        /// </summary>
        private static List<ScannerFamily> ReadScannerFamilies(String path)
        {
            XmlDocument document = new XmlDocument();
            document.Load(path);
            // Absolute folder of the catalogue file. Each picture attribute is combined with it,
            // so relative picture paths resolve beside the catalogue rather than beside the
            // current directory.
            String folder = Path.GetDirectoryName(Path.GetFullPath(path));

            List<ScannerFamily> families = new List<ScannerFamily>();
            // SelectNodes with a bare name matches only direct children, so family elements must
            // sit directly under the root and plugin and version elements directly under their
            // parents.
            foreach (XmlElement family_element in document.DocumentElement.SelectNodes("family"))
            {
                ScannerFamily family = new ScannerFamily(family_element.GetAttribute("name"));
                foreach (XmlElement plugin_element in family_element.SelectNodes("plugin"))
                {
                    ScannerPlugIn plugin = new ScannerPlugIn();
                    foreach (XmlElement version_element in plugin_element.SelectNodes("version"))
                    {
                        // Name and full name come from the plugin element and are shared by all
                        // its versions, while firmware, number and picture come from each version.
                        // A missing or malformed number makes Version.Parse throw, which aborts
                        // the whole read. SFDManager passes false in this last argument for
                        // plug-ins it can't find in the catalogue.
                        ScannerPlugInVersion version = new ScannerPlugInVersion(plugin_element.GetAttribute("name"),
                                                                                plugin_element.GetAttribute("fullname"),
                                                                                version_element.GetAttribute("firmware"),
                                                                                Version.Parse(version_element.GetAttribute("number")),
                                                                                Path.Combine(folder, version_element.GetAttribute("picture")),
                                                                                true);
                        foreach (XmlElement model_element in version_element.SelectNodes("model"))
                        {
                            version.Models.Add(model_element.InnerText);
                        }
                        plugin.Versions.Add(version);
                    }
                    family.ScannerPlugInList.Add(plugin);
                }
                families.Add(family);
            }
            return families;
        }
        #endregion
    }
}
