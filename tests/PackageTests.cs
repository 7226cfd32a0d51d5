/*
 * Covers rule limits and completeness on SMSPackage, catalogue lookups, settings lookup and the
 * mapping of attached scanner models to catalogue plug-ins. The attached models come from the
 * SFD_ATTACHED_SCANNERS variable, which ScannerDriver splits on commas and trims.
 */
using System;
using NGApplicationManager;
using NGSolutionGlobals;
using Xunit;

namespace NGCommon.Tests
{
    public class PackageTests
    {
        private static ScannerPlugInVersion CataloguePlugIn(String plugin_name)
        {
            return ApplicationManager.GetManager().FindPlugIn(plugin_name).LatestPlugIn;
        }

        [Fact]
        public void AddNewRuleStopsAtTheMaximum()
        {
            SMSPackage package = new SMSPackage();
            Assert.Single(package.Rules);
            Assert.True(package.Rules[0].EnableFirmwareDownload);

            SMSRule rule;
            while (package.Rules.Count < SMSPackage.MAXIMUM_RULES)
            {
                // Each successful add appends the new rule and hands it back as the last entry.
                Assert.True(package.AddNewRule(out rule));
                Assert.Same(rule, package.Rules[package.Rules.Count - 1]);
            }

            // At the maximum the call fails, sets the out rule to null and leaves the count
            // unchanged.
            Assert.False(package.AddNewRule(out rule));
            Assert.Null(rule);
            Assert.Equal(SMSPackage.MAXIMUM_RULES, package.Rules.Count);
        }

        [Fact]
        public void PackageIsCompleteOnlyWithNameAndAvailablePlugIns()
        {
            SMSPackage package = new SMSPackage();
            package.Rules[0].Plugin = CataloguePlugIn("HH100");
            // A plug-in alone is not enough; the package also needs a name.
            Assert.False(package.IsStagingPackageComplete);

            package.Name = "Warehouse";
            Assert.True(package.IsStagingPackageComplete);

            SMSRule rule;
            package.AddNewRule(out rule);
            // The added rule has no plug-in yet, so completeness is lost again.
            Assert.False(package.IsStagingPackageComplete);

            rule.Plugin = new ScannerPlugInVersion("XX9", "XX9 Series", "XX9-FW", new Version(1, 0), null, false);
            Assert.False(package.IsStagingPackageComplete);

            package.Rules.Clear();
            // An empty rule list also counts as incomplete.
            Assert.False(package.IsStagingPackageComplete);
        }

        [Fact]
        public void LatestPlugInIsTheHighestVersion()
        {
            ScannerPlugIn plugin = ApplicationManager.GetManager().FindPlugIn("HH100");
            Assert.Equal(2, plugin.Versions.Count);
            // Of the two versions, LatestPlugIn is the highest, 1.2.0.
            Assert.Equal(new Version(1, 2, 0), plugin.LatestPlugIn.Version);
            Assert.Contains("HH100-HD", plugin.Models);
        }

        [Fact]
        public void SettingNodeGivesTheStagingFilter()
        {
            String filter = ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/file/staging/filter");
            Assert.Contains("*.stgcfg", filter);
            // A path with no matching node gives null rather than an empty string.
            Assert.Null(ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/none"));
        }

        [Fact]
        public void OnlineScannersAreMappedToCataloguePlugIns()
        {
            // The spaces and the unknown model test the trimming and the filtering: HH100-SR and
            // HH100-HD both map to HH100, which appears once, XY-UNKNOWN is dropped, and
            // PR300-PLUS maps to PR300.
            Environment.SetEnvironmentVariable("SFD_ATTACHED_SCANNERS", "HH100-SR, XY-UNKNOWN,HH100-HD,PR300-PLUS");
            try
            {
                var online = ApplicationManager.GetManager().GetOnlineScannerList();
                // Keys are compared as a sequence, so their order matters too.
                Assert.Equal(new[] { "HH100", "PR300" }, online.Keys);
                Assert.Same(ApplicationManager.GetManager().FindPlugIn("HH100"), online["HH100"]);

                Environment.SetEnvironmentVariable("SFD_ATTACHED_SCANNERS", null);
                Assert.Empty(ApplicationManager.GetManager().GetOnlineScannerList());
            }
            finally
            {
                // Environment variables are process-wide, so the variable is cleared even when an
                // assertion fails.
                Environment.SetEnvironmentVariable("SFD_ATTACHED_SCANNERS", null);
            }
        }
    }
}
