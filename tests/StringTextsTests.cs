using System;
using System.IO;
using System.Linq;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Validation.VersionValidation;
using Xunit;

namespace Garmeza.Tests
{
    /// <summary> Jobs whose result rests on texts of the string table that were only their method's name. </summary>
    public class StringTextsTests
    {
        /// <summary> The service configuration as the remote configuration service answers it (stands in for RemoteConfigFetcher). </summary>
        private sealed class ServiceConfiguration : IChainable
        {
            public string GetChainName() => "{ \"Tekla\": [ { \"version\": \"2.3.1\", \"updateAvailable\": false } ] }";

            public IChainable Chain(IChainable next) => this;

            public bool IsChainEnd() => false;
        }

        [Fact]
        public void VersionCheckReadsTheConfigurationKeptInTheSettingsFolder()
        {
            // %AppData%\Calbedex\Settings, its parts joined with the Windows separator (one folder name under Mono)
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Calbedex\\Settings";
            bool existed = Directory.Exists(folder);
            try
            {
                Assert.Equal(folder, SystemHelpers.GetAppSettingsDirectory());

                // the Local environment's store keeps a copy of the service's configuration there ...
                string answer = new ServiceConfiguration().GetChainName();
                Assert.Equal(answer, new EnvironmentFileStore(Calbedex.Plugins.Core.RPC.Environment.Local).Chain(new ServiceConfiguration()).GetChainName());
                Assert.Equal(answer, File.ReadAllText(Directory.GetFiles(folder, "local*").Single()));

                // ... and the start's version check reads the plug-in versions from that copy
                RemoteConfigProvider.Reinitialize("test");
                RemoteConfigProvider.SetEnvironmentProvider(() => Calbedex.Plugins.Core.RPC.Environment.Local);
                ValidationState.Initialize(new CADVersion(CadProgram.Tekla, "Tekla Structures", "2021.0", "2021.0", "1.0", null), new PluginVersion("2.3.1"));
                Assert.Equal(ValidationOutcome.Valid, VersionGate.LoadStatus(new PluginVersion("2.3.1")).GetOutcome());
            }
            finally
            {
                RemoteConfigProvider.Reinitialize("test");
                foreach (string file in Directory.Exists(folder) ? Directory.GetFiles(folder, "local*") : new string[0])
                {
                    File.Delete(file);
                }
                if (!existed && Directory.Exists(folder) && !Directory.EnumerateFileSystemEntries(folder).Any())
                {
                    Directory.Delete(folder);
                }
            }
        }
    }
}
