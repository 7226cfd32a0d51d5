/*
 * Checks GetPlugInUpdates, which reads an update source and returns a code plus, through its out
 * parameter, the updates it found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NGApplicationManager;
using NGSolutionGlobals;
using Xunit;

namespace NGCommon.Tests
{
    public class UpdateTests
    {
        private readonly ApplicationManager manager = ApplicationManager.GetManager();

        [Fact]
        public void UpdatesListNewerAndNotInstalledPlugIns()
        {
            List<ScannerPlugInVersion> updates;
            String source = this.manager.Resources.GetSettingPath(ApplicationManager.UPDATE_SOURCE_SETTING);
            Assert.Equal(GlobalEnumerations.IOReturnCodes.Success, this.manager.GetPlugInUpdates(source, out updates));
            // Only plug-ins newer than the installed version, or not installed at all, are listed,
            // in this order.
            Assert.Equal(new[] { "HH200 2.2.0", "FM400 1.0.0" }, updates.ConvertAll(u => u.PluginName + " " + u.Version));
        }

        [Fact]
        public void UnreadableUpdateSourceGivesACode()
        {
            List<ScannerPlugInVersion> updates;
            // A path that does not exist gives IOError and an empty, not null, list.
            Assert.Equal(GlobalEnumerations.IOReturnCodes.IOError, this.manager.GetPlugInUpdates(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), out updates));
            Assert.Empty(updates);

            String broken = Path.GetTempFileName();
            // The family element is never closed, so the source cannot be parsed.
            File.WriteAllText(broken, "<updates><family>");
            Assert.Equal(GlobalEnumerations.IOReturnCodes.InvalidXmlFormat, this.manager.GetPlugInUpdates(broken, out updates));
            File.Delete(broken);
        }
    }
}
