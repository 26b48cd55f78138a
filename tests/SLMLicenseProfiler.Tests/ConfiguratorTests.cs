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
                Registry.LocalMachine.DeleteSubKeyTree(OPTIONS_KEY, false);
                configurator.LoadOptionsFromRegistry();
                Assert.Null(configurator.DisableUserView);

                Assert.True(LoadWith(configurator, 1));
                Assert.False(LoadWith(configurator, 0));
                Assert.Null(LoadWith(configurator, 2));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(OPTIONS_KEY, false);
            }
        }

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
