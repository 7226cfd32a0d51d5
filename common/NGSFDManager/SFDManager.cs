/*
 * Defines the package file format: a stagingpackage root with package attributes and one rule
 * child per rule. SavePackage and GetScannerDOM both go through BuildDocument, so the saved file
 * and the printed report carry the same attributes. OpenPackage reverses that format, parsing
 * booleans and times strictly and resolving plug-ins against the catalogue the caller passes in.
 * IsSFDFolderExist checks a flash drive target before saving. Exceptions are converted by
 * ToReturnCode, which ApplicationManager also uses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

using NGSolutionGlobals;

namespace NGSFDManager
{
    /// <summary>
    /// Writes and reads staging package files (.stgcfg, XML) and builds the document the report
    /// prints. Every failure comes back as an IOReturnCodes value, never as an exception.
    /// </summary>
    public class SFDManager
    {
        public const String ROOT_ELEMENT = "stagingpackage";
        public const String RULE_ELEMENT = "rule";

        #region Public Methods
        public GlobalEnumerations.IOReturnCodes SavePackage(SMSPackage package, String filename)
        {
            try
            {
                // XmlDocument.Save replaces an existing file, and the overwrite question is left
                // to callers.
                this.BuildDocument(package).Save(filename);
                return GlobalEnumerations.IOReturnCodes.Success;
            }
            catch (Exception e)
            {
                return ToReturnCode(e);
            }
        }

        /// <summary>
        /// Reads a package file; each rule's plug-in is resolved by PluginName to the latest
        /// version in families, or kept as an unavailable plug-in when the catalogue lacks it.
        /// </summary>
        public GlobalEnumerations.IOReturnCodes OpenPackage(String filename, List<ScannerFamily> families, out SMSPackage package)
        {
            package = null;
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(filename);
                XmlElement root = document.DocumentElement;
                // The root name must match exactly, including case. Any other well-formed XML file
                // is rejected without an exception.
                if (root.Name != ROOT_ELEMENT)
                {
                    return GlobalEnumerations.IOReturnCodes.InvalidXmlFormat;
                }

                SMSPackage read_package = new SMSPackage();
                // Clears the rules first, so the returned package holds only the rules read from
                // the file.
                read_package.Rules.Clear();
                read_package.Name = root.GetAttribute("name");
                read_package.Notes = root.GetAttribute("notes");
                read_package.Version = root.GetAttribute("version");
                // Boolean.Parse reads back the "True"/"False" text that BuildDocument writes. A
                // missing attribute yields "" and a FormatException, which ToReturnCode turns into
                // UnknownError.
                read_package.EnableLogging = Boolean.Parse(root.GetAttribute("logging"));
                // The mode is matched by Caption. With no match, the new package's own mode is
                // kept, and if several modes share the caption the last one wins.
                foreach (ExecutionMode mode in ExecutionMode.Modes)
                {
                    if (mode.Caption == root.GetAttribute("executionmode"))
                    {
                        read_package.ExecutionMode = mode;
                    }
                }

                // GetElementsByTagName finds rule elements at any depth, in document order, and
                // not only direct children of the root.
                foreach (XmlElement element in root.GetElementsByTagName(RULE_ELEMENT))
                {
                    SMSRule rule;
                    read_package.AddNewRule(out rule);
                    // A rule saved without a plug-in has no plugin attribute, so rule.Plugin is
                    // not set for it.
                    if (element.HasAttribute("plugin"))
                    {
                        rule.Plugin = FindPlugIn(element, families);
                    }
                    rule.EnableFirmwareDownload = Boolean.Parse(element.GetAttribute("firmwaredownload"));
                    rule.EventOnServiceStart = Boolean.Parse(element.GetAttribute("onservicestart"));
                    rule.EventOnScannerConnect = Boolean.Parse(element.GetAttribute("onscannerconnect"));
                    rule.EventOnPackageDownload = Boolean.Parse(element.GetAttribute("onpackagedownload"));
                    rule.EventOnDateTime = Boolean.Parse(element.GetAttribute("ondatetime"));
                    // Reads the "hh:mm" text that BuildDocument writes, for example "08:30"
                    // becomes 8 hours 30 minutes.
                    rule.EventTime = TimeSpan.Parse(element.GetAttribute("time"), CultureInfo.InvariantCulture);
                }

                // These are set, and package assigned, only after every part has parsed, so on any
                // failure the out package stays null.
                read_package.Filename = filename;
                read_package.GlobalData.IsSaved = true;
                package = read_package;
                return GlobalEnumerations.IOReturnCodes.Success;
            }
            catch (Exception e)
            {
                return ToReturnCode(e);
            }
        }

        public Scanner GetScannerDOM(SMSPackage package)
        {
            return new Scanner(this.BuildDocument(package));
        }

        /// <summary>
        /// Checks a flash drive target: FileFLASHDRIVEConflict when the file is already there,
        /// IOError when its folder does not exist, else Success.
        /// </summary>
        public GlobalEnumerations.IOReturnCodes IsSFDFolderExist(SMSPackage package, String filename)
        {
            // An existing file is reported before the folder check, so the caller can offer to
            // overwrite it.
            if (File.Exists(filename))
            {
                return GlobalEnumerations.IOReturnCodes.FileFLASHDRIVEConflict;
            }

            // GetFullPath resolves a relative name against the current directory before the folder
            // of the file is tested.
            if (!Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(filename))))
            {
                return GlobalEnumerations.IOReturnCodes.IOError;
            }

            return GlobalEnumerations.IOReturnCodes.Success;
        }

        /// <summary>
        /// The plug-in of families whose PluginName is plugin_name, or null.
        /// </summary>
        public static ScannerPlugIn FindPlugIn(List<ScannerFamily> families, String plugin_name)
        {
            foreach (ScannerFamily family in families)
            {
                foreach (ScannerPlugIn plugin in family.ScannerPlugInList)
                {
                    // The first match in family order wins, and names are compared exactly,
                    // including case.
                    if (plugin.LatestPlugIn.PluginName == plugin_name)
                    {
                        return plugin;
                    }
                }
            }
            return null;
        }

        public static GlobalEnumerations.IOReturnCodes ToReturnCode(Exception e)
        {
            // UnauthorizedAccessException is tested first. FileNotFoundException and
            // DirectoryNotFoundException derive from IOException and so give IOError. Anything
            // else, such as FormatException or ArgumentException, gives UnknownError.
            if (e is UnauthorizedAccessException)
            {
                return GlobalEnumerations.IOReturnCodes.UnAuthorizedAccess;
            }
            if (e is IOException)
            {
                return GlobalEnumerations.IOReturnCodes.IOError;
            }
            if (e is XmlException)
            {
                return GlobalEnumerations.IOReturnCodes.InvalidXmlFormat;
            }
            return GlobalEnumerations.IOReturnCodes.UnknownError;
        }
        #endregion

        #region Private Methods
        private XmlDocument BuildDocument(SMSPackage package)
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement(ROOT_ELEMENT);
            document.AppendChild(root);
            root.SetAttribute("name", package.Name);
            root.SetAttribute("notes", package.Notes);
            root.SetAttribute("version", package.Version);
            // bool.ToString writes "True" or "False", which Boolean.Parse accepts on opening.
            root.SetAttribute("logging", package.EnableLogging.ToString());
            // OpenPackage matches this caption against ExecutionMode.Modes.
            root.SetAttribute("executionmode", package.ExecutionMode.Caption);

            foreach (SMSRule rule in package.Rules)
            {
                XmlElement element = document.CreateElement(RULE_ELEMENT);
                // The plug-in attributes are written only when a plug-in is chosen. OpenPackage
                // looks for "plugin" to decide whether to resolve one.
                if (rule.Plugin != null)
                {
                    element.SetAttribute("plugin", rule.Plugin.PluginName);
                    element.SetAttribute("pluginname", rule.Plugin.FullName);
                    // OpenPackage parses this back with Version.Parse, but only for a plug-in the
                    // catalogue lacks.
                    element.SetAttribute("pluginversion", rule.Plugin.Version.ToString());
                    element.SetAttribute("firmware", rule.Plugin.Firmware);
                }
                element.SetAttribute("firmwaredownload", rule.EnableFirmwareDownload.ToString());
                element.SetAttribute("onservicestart", rule.EventOnServiceStart.ToString());
                element.SetAttribute("onscannerconnect", rule.EventOnScannerConnect.ToString());
                element.SetAttribute("onpackagedownload", rule.EventOnPackageDownload.ToString());
                element.SetAttribute("ondatetime", rule.EventOnDateTime.ToString());
                // Only hours and minutes are kept, so 08:30:45 is saved as "08:30" and reads back
                // as 08:30:00. Any whole days are dropped as well.
                element.SetAttribute("time", rule.EventTime.ToString(@"hh\:mm", CultureInfo.InvariantCulture));
                root.AppendChild(element);
            }

            return document;
        }

        private static ScannerPlugInVersion FindPlugIn(XmlElement element, List<ScannerFamily> families)
        {
            // A plug-in found in the catalogue resolves to its LatestPlugIn. A package saved with
            // an older version therefore opens with the catalogue's latest, and the stored version
            // and firmware are ignored.
            ScannerPlugIn plugin = FindPlugIn(families, element.GetAttribute("plugin"));
            if (plugin != null)
            {
                return plugin.LatestPlugIn;
            }

            // A plug-in not in the catalogue is rebuilt from the stored attributes, with no
            // picture. An empty or malformed pluginversion makes Version.Parse throw, which fails
            // the whole open.
            return new ScannerPlugInVersion(element.GetAttribute("plugin"), element.GetAttribute("pluginname"), element.GetAttribute("firmware"),
                                            System.Version.Parse(element.GetAttribute("pluginversion")), null, false);
        }
        #endregion
    }
}
