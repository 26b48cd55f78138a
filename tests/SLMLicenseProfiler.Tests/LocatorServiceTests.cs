/*
 * Drives LocatorService.GetSoftwareDirectoryLocation with the reference forms it accepts, a prefix
 * word, then a backslash, then the rest, and checks InstallPath and CommandOption after each call.
 * The registry test creates its own key tree under HKEY_LOCAL_MACHINE and deletes it afterwards.
 */
using System;
using Microsoft.Win32;
using SLMLicenseProfiler.Service;
using Xunit;

namespace SLMLicenseProfiler.Tests
{
    public class LocatorServiceTests
    {
        [Fact]
        public void RegistryPathRefReadsTheValueFromLocalMachine()
        {
            const string key = "SOFTWARE\\SLMLicenseProfilerTests\\Locator";
            using (RegistryKey written = Registry.LocalMachine.CreateSubKey(key))
            {
                written.SetValue("InstallDir", "C:\\Tools\\Center");
            }
            try
            {
                LocatorService locator = new LocatorService();
                // The reference joins the Registry prefix, the key path and the value name with
                // backslashes, and the last segment is read as the value name.
                locator.GetSoftwareDirectoryLocation("Registry\\" + key + "\\InstallDir");
                Assert.Equal("C:\\Tools\\Center", locator.InstallPath);
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree("SOFTWARE\\SLMLicenseProfilerTests");
            }
        }

        [Fact]
        public void EnvironmentDynamicBindingAndEmptyPathRefs()
        {
            LocatorService locator = new LocatorService();

            locator.GetSoftwareDirectoryLocation("EnvironmentVariable\\Environment.SpecialFolder.CommonApplicationData");
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), locator.InstallPath);
            Assert.Equal("", locator.CommandOption);

            // A DynamicBinding reference with nothing after the backslash still sets CommandOption
            // to ConfigureAlerts.
            locator.GetSoftwareDirectoryLocation("DynamicBinding\\");
            Assert.Equal("ConfigureAlerts", locator.CommandOption);

            // The same locator is reused, so an empty reference must clear both properties set by
            // the earlier calls.
            locator.GetSoftwareDirectoryLocation("");
            Assert.Equal("", locator.InstallPath);
            Assert.Equal("", locator.CommandOption);
        }
    }
}
