/*
 * Exercises Configurator against real machine state: one test writes the DisableUserView DWord
 * under the options key in HKEY_LOCAL_MACHINE and reloads the options after each write, while the
 * other points the application-data folder at a temporary directory so the user server file is
 * created there. Both tests delete or restore what they changed in finally blocks, so a failed
 * assert leaves no key, folder or environment variable behind.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using SLMLicenseProfiler.Service;
using Xunit;

namespace SLMLicenseProfiler.Tests
{
    public class ConfiguratorTests
    {
        private const string OPTIONS_KEY = "SOFTWARE\\BelneLia\\SLM\\AspenOneLicensingTool";

        [Fact]
        public void LoadOptionsFromRegistryReadsDisableUserView()
        {
            Configurator configurator = new Configurator();
            try
            {
                // Removing the key first means the null case sees no stored value at all, and
                // passing false keeps DeleteSubKeyTree from throwing when the key is already
                // absent.
                Registry.LocalMachine.DeleteSubKeyTree(OPTIONS_KEY, false);
                configurator.LoadOptionsFromRegistry();
                Assert.Null(configurator.DisableUserView);

                Assert.True(LoadWith(configurator, 1));
                Assert.False(LoadWith(configurator, 0));
                // Only 1 and 0 map to a flag; any other stored number, such as 2, is expected to
                // leave DisableUserView null rather than true.
                Assert.Null(LoadWith(configurator, 2));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(OPTIONS_KEY, false);
            }
        }

        [Fact]
        public void SaveServertoUserConfigWritesEachAddressOnce()
        {
            // Mono takes ApplicationData from XDG_CONFIG_HOME, and MONO_IOMAP=all (see README) turns
            // the backslashes in the user server file's path into folders.
            string appData = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string userConfigFile = Path.Combine(appData, "BelneLia", "SLM", "SeverList.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(userConfigFile));
            // The file is seeded with an empty config root so that SaveServertoUserConfig has a
            // document to add Address elements to.
            File.WriteAllText(userConfigFile, "<config />");
            string oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
            try
            {
                Configurator configurator = new Configurator();
                configurator.SaveServertoUserConfig("lic01");
                // This padded, upper-case copy of lic01 must be treated as the same server, so
                // after three saves the file is expected to hold just two Address elements.
                configurator.SaveServertoUserConfig(" LIC01 ");
                configurator.SaveServertoUserConfig("lic02");

                Assert.Equal(new[] { "lic01", "lic02" },
                    XDocument.Load(userConfigFile).Descendants("Address").Select(a => a.Value));
            }
            finally
            {
                // Restoring the old value, even when it was null, keeps the redirected folder from
                // leaking into other tests in the same process.
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfigHome);
                Directory.Delete(appData, true);
            }
        }

        /// <summary>
        /// Writes the value as a DWord, disposes the key, then reloads and returns the parsed flag;
        /// the same Configurator is reused across calls, so each load has to overwrite the previous
        /// result.
        /// </summary>
        private static bool? LoadWith(Configurator configurator, int value)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(OPTIONS_KEY))
            {
                key.SetValue("DisableUserView", value, RegistryValueKind.DWord);
            }
            configurator.LoadOptionsFromRegistry();
            return configurator.DisableUserView;
        }
    }
}
