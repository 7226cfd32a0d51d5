/*
 * Saves and reopens staging packages through the ApplicationManager and checks that every failure
 * comes back as an IOReturnCodes value rather than as an exception. Each test gets its own
 * temporary folder, created by the constructor and deleted by Dispose, and xUnit builds a new
 * instance for every test. TwoRulePackage supplies one fixed package whose values the round-trip
 * test compares field by field. Write drops crafted file contents into the folder so the open
 * paths can be driven to each error code.
 */
using System;
using System.IO;
using System.Xml;
using NGApplicationManager;
using NGSolutionGlobals;
using Xunit;

namespace NGCommon.Tests
{
    public class PackageFileTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format is 32 hex digits with no hyphens, so folders from separate test
        /// instances never collide.
        /// </summary>
        private readonly String folder = Path.Combine(Path.GetTempPath(), "sfd-tests-" + Guid.NewGuid().ToString("N"));
        private readonly ApplicationManager manager = ApplicationManager.GetManager();

        public PackageFileTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes every file a test saved or wrote into the folder.
            Directory.Delete(this.folder, true);
        }

        private SMSPackage TwoRulePackage()
        {
            // A new package already holds one rule, so Rules[0] can be set without calling
            // AddNewRule first.
            SMSPackage package = new SMSPackage();
            package.Name = "Warehouse";
            package.Notes = "Dock scanners";
            package.Version = "3";
            package.EnableLogging = true;
            package.ExecutionMode = ExecutionMode.Modes[2];
            package.Rules[0].Plugin = this.manager.FindPlugIn("HH100").LatestPlugIn;
            package.Rules[0].EventOnServiceStart = true;
            package.Rules[0].EventOnPackageDownload = true;
            // Between the two rules all four event flags are set true at least once, so each one
            // is exercised by the round trip.
            SMSRule rule;
            package.AddNewRule(out rule);
            rule.Plugin = this.manager.FindPlugIn("PR300").LatestPlugIn;
            rule.EventOnScannerConnect = true;
            rule.EventOnDateTime = true;
            // 17 hours and 45 minutes, a time of day that only the second rule carries.
            rule.EventTime = new TimeSpan(17, 45, 0);
            return package;
        }

        /// <summary>
        /// Returns the full path, so a single call can both create the file and hand it to
        /// OpenSFDPackage.
        /// </summary>
        private String Write(String name, String text)
        {
            String path = Path.Combine(this.folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void SavedPackageOpensWithEveryValue()
        {
            SMSPackage package = this.TwoRulePackage();
            String path = Path.Combine(this.folder, "warehouse.stgcfg");
            Assert.Equal(GlobalEnumerations.IOReturnCodes.Success, this.manager.SaveSFDPackage(package, path));
            // A successful save puts the path at the front of RecentFiles.
            Assert.Equal(path, this.manager.RecentFiles[0]);

            SMSPackage read;
            Assert.Equal(GlobalEnumerations.IOReturnCodes.Success, this.manager.OpenSFDPackage(path, out read));
            // Filename is expected to be the path the package was opened from.
            Assert.Equal(("Warehouse", "Dock scanners", "3", true, path), (read.Name, read.Notes, read.Version, read.EnableLogging, read.Filename));
            // Same rather than Equal: the mode read back must be the very entry held in
            // ExecutionMode.Modes.
            Assert.Same(ExecutionMode.Modes[2], read.ExecutionMode);
            Assert.Equal(2, read.Rules.Count);
            for (int r = 0; r < 2; r++)
            {
                SMSRule saved = package.Rules[r];
                SMSRule opened = read.Rules[r];
                // The opened plug-in must resolve to the catalogue's own object, because the saved
                // one came from LatestPlugIn.
                Assert.Same(saved.Plugin, opened.Plugin);
                Assert.Equal((saved.EnableFirmwareDownload, saved.EventOnServiceStart, saved.EventOnScannerConnect, saved.EventOnPackageDownload, saved.EventOnDateTime, saved.EventTime),
                             (opened.EnableFirmwareDownload, opened.EventOnServiceStart, opened.EventOnScannerConnect, opened.EventOnPackageDownload, opened.EventOnDateTime, opened.EventTime));
            }
            Assert.True(read.IsStagingPackageComplete);
        }

        [Fact]
        public void OpenReportsBadFilesAsCodes()
        {
            SMSPackage read;
            // Truncated XML and well-formed XML with another root element both count as an invalid
            // format, a missing file is an IO error, and a logging value that is not a boolean
            // falls through to UnknownError.
            Assert.Equal(GlobalEnumerations.IOReturnCodes.InvalidXmlFormat, this.manager.OpenSFDPackage(this.Write("bad.stgcfg", "<stagingpackage name="), out read));
            Assert.Equal(GlobalEnumerations.IOReturnCodes.InvalidXmlFormat, this.manager.OpenSFDPackage(this.Write("other.stgcfg", "<other/>"), out read));
            Assert.Equal(GlobalEnumerations.IOReturnCodes.IOError, this.manager.OpenSFDPackage(Path.Combine(this.folder, "missing.stgcfg"), out read));
            Assert.Equal(GlobalEnumerations.IOReturnCodes.UnknownError, this.manager.OpenSFDPackage(this.Write("value.stgcfg", "<stagingpackage logging=\"maybe\"/>"), out read));
            // Checks only the last failing call, which must leave the out package null.
            Assert.Null(read);
        }

        [Fact]
        public void PlugInMissingFromTheCatalogueIsUnavailable()
        {
            String path = Path.Combine(this.folder, "unknown.stgcfg");
            SMSPackage package = this.TwoRulePackage();
            package.Rules[1].Plugin = new ScannerPlugInVersion("XX9", "XX9 Series", "XX9-FW", new Version(4, 1), null, true);
            this.manager.SaveSFDPackage(package, path);

            SMSPackage read;
            Assert.Equal(GlobalEnumerations.IOReturnCodes.Success, this.manager.OpenSFDPackage(path, out read));
            Assert.True(read.Rules[0].Plugin.IsAvailable);
            Assert.False(read.Rules[1].Plugin.IsAvailable);
            // Name and version still survive the round trip even though the plug-in is
            // unavailable.
            Assert.Equal(("XX9", new Version(4, 1)), (read.Rules[1].Plugin.PluginName, read.Rules[1].Plugin.Version));
            Assert.False(read.IsStagingPackageComplete);
        }

        [Fact]
        public void SaveReportsFailuresAsCodes()
        {
            SMSPackage package = this.TwoRulePackage();
            // A missing parent folder gives IOError, while aiming the save at the folder itself
            // gives UnAuthorizedAccess.
            Assert.Equal(GlobalEnumerations.IOReturnCodes.IOError, this.manager.SaveSFDPackage(package, Path.Combine(this.folder, "none", "a.stgcfg")));
            Assert.Equal(GlobalEnumerations.IOReturnCodes.UnAuthorizedAccess, this.manager.SaveSFDPackage(package, this.folder));
            // A failed save must not be added to RecentFiles.
            Assert.DoesNotContain(this.folder, this.manager.RecentFiles);
        }

        [Fact]
        public void FlashDriveTargetIsChecked()
        {
            SMSPackage package = this.TwoRulePackage();
            // An existing file, even an empty one, is a conflict; a new name in an existing folder
            // passes; a missing parent folder is an IO error.
            Assert.Equal(GlobalEnumerations.IOReturnCodes.FileFLASHDRIVEConflict, this.manager.IsSFDFolderExist(package, this.Write("old.stgcfg", "")));
            Assert.Equal(GlobalEnumerations.IOReturnCodes.Success, this.manager.IsSFDFolderExist(package, Path.Combine(this.folder, "new.stgcfg")));
            Assert.Equal(GlobalEnumerations.IOReturnCodes.IOError, this.manager.IsSFDFolderExist(package, Path.Combine(this.folder, "none", "new.stgcfg")));
        }

        [Fact]
        public void ScannerDocumentHoldsThePackage()
        {
            XmlDocument document = this.manager.GetSFDScannerDOM(this.TwoRulePackage()).Document;
            Assert.Equal("Warehouse", document.DocumentElement.GetAttribute("name"));
            XmlNodeList rules = document.DocumentElement.SelectNodes("rule");
            Assert.Equal(2, rules.Count);
            // The "pluginname" attribute holds the plug-in's full name, while "plugin" holds the
            // short name.
            Assert.Equal("HH100 Handheld Series", ((XmlElement)rules[0]).GetAttribute("pluginname"));
            Assert.Equal("PR300", ((XmlElement)rules[1]).GetAttribute("plugin"));
        }
    }
}
