using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Config;
using Calbedex.Plugins.Core.Upload.RPC.Commands;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using TalbeZa.Core.SharedCommands;
using Xunit;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace Garmeza.Tests
{
    internal static class HtoZMonoConfigurationWarmUp
    {
        /// <summary> Mono reads its configuration (the default web proxy) unsafely when tests first touch it from several threads at once: read it once before any test runs. </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Run()
        {
            IWebProxy proxy = WebRequest.DefaultWebProxy;
        }
    }

    /// <summary> A one-shot XML service on localhost: answers each request with the given reply and keeps what it was asked. </summary>
    internal sealed class HtoZLocalXmlService : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread worker;
        public readonly List<string> Paths = new List<string>();
        public readonly List<string> Bodies = new List<string>();
        public readonly List<string> Authorizations = new List<string>();
        public string Address { get; }

        public HtoZLocalXmlService(Func<string, string> reply)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Address = "http://localhost:" + port + "/api";
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            worker = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); } catch { return; }
                    string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    lock (Paths) { Paths.Add(context.Request.Url.PathAndQuery); Bodies.Add(body); Authorizations.Add(context.Request.Headers["Authorization"]); }
                    byte[] answer = Encoding.UTF8.GetBytes(reply(context.Request.Url.AbsolutePath));
                    context.Response.ContentType = "text/xml";
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true };
            worker.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    /// <summary> The upload plug-in without its window (WPF does not load here): the base that -boxadd's UploadWindowPlugin derives from. </summary>
    internal sealed class HtoZWindowlessUploadPlugin : UploadPluginBase
    {
        public HtoZWindowlessUploadPlugin(IPluginDataProvider provider) : base(provider) { }
        protected override IWebViewHost2 CreateClientTarget() => null;
        protected override void OnCloseConfirmed() { }
        protected override void OnSessionClosing() { }
    }

    public class HtoZEnvironmentTests
    {
        [Fact]
        public void LoginResolvesTheServiceOfTheNamedEnvironmentAndFallsBackToProduction()
        {
            string production = new EnvironmentConfig(Calbedex.Plugins.Core.RPC.Environment.Prod).GetApiHost();

            Assert.Equal(new EnvironmentConfig(Calbedex.Plugins.Core.RPC.Environment.Dev).GetApiHost(), ActiveSourceRelay.ResolveKey("dev"));
            Assert.Equal(production, ActiveSourceRelay.ResolveKey(""));
            Assert.Equal(production, ActiveSourceRelay.ResolveKey("no such place"));
        }

        [Fact]
        public void LocalProductionUsesTheStorageOfProduction()
        {
            string storage = new EnvironmentConfig(Calbedex.Plugins.Core.RPC.Environment.LocalProd).GetStorageUrl();

            Assert.NotNull(storage);
            Assert.Equal(new EnvironmentConfig(Calbedex.Plugins.Core.RPC.Environment.Prod).GetStorageUrl(), storage);
        }
    }

    public class HtoZPluginConfigTests
    {
        [Fact]
        public void ServiceConfigurationGivesTheValuesAndTheVersionsThatTheStartChecks()
        {
            IPluginConfig config = JsonConfigReader.ParseConfig("{ \"EnableSDS\": true, \"Tekla\": [ { \"version\": \"2.3.1\", \"updateAvailable\": false }, { \"version\": \"2.2.0\", \"updateAvailable\": \"true\" } ] }");

            Assert.True(config.GetConfigBool(PluginConfigKey.EnableSDS));
            IReadOnlyList<PluginVersionKey> versions = config.GetProgramItems(CadProgram.Tekla);
            Assert.Equal(2, versions.Count);
            Assert.Equal(ValidationOutcome.Valid, VersionGate.ResolveStatus(new Calbedex.Plugins.Core.Validation.VersionValidation.PluginVersion("2.3.1"), versions).GetOutcome());
            Assert.Equal(ValidationOutcome.Outdated, VersionGate.ResolveStatus(new Calbedex.Plugins.Core.Validation.VersionValidation.PluginVersion("2.2.0"), versions).GetOutcome());
            Assert.Empty(config.GetProgramItems(CadProgram.Revit));
            Assert.Null(JsonConfigReader.ParseConfig(" "));
        }
    }

    public class HtoZUserConfigTests
    {
        [Fact]
        public void UploadWindowSizeIsKeptAcrossRuns()
        {
            int before = UserConfig.GetAndSetProperty(config => config.UploadWindowWidth, 1234);
            try
            {
                UserConfig.InitConfig();

                Assert.Equal(1234, UserConfig.GetProperty(config => config.UploadWindowWidth));
            }
            finally
            {
                UserConfig.SetProperty(config => config.UploadWindowWidth, before);
            }
        }
    }

    public class HtoZSharedCommandTests
    {
        [Fact]
        public void SharedCommandsPassThePageHeightAndTheLoginStateToThePlugin()
        {
            List<ServiceCommands> commands = new List<ServiceCommands>();
            new HtoZWindowlessUploadPlugin(new App.TeklaModelDataProvider(new Tekla.Structures.Model.Model())).CollectServices(ref commands);
            WebViewSharedCommands shared = Assert.IsType<WebViewSharedCommands>(commands[0]);
            Assert.Equal("webviewshared", shared.CommandsNamespace);
            double height = 0;
            ((ValueNotifier)shared.WebViewSharedCommandsBehaviour).ZoomChanged = value => height = value;

            shared.WebViewWindowDialogHeightUpdated(480);

            Assert.Equal(480, height);
            Assert.Equal(PluginProvider.GetIsLoggedIn(), shared.IsLoggedIn());
        }

    }

    public class HtoZUploadCommandTests
    {
        [Fact]
        public void UploadCommandsListTheValuesOfTheOpenModel()
        {
            Tekla.Structures.Model.Model model = new Tekla.Structures.Model.Model();
            App.TeklaModelDataProvider provider = new App.TeklaModelDataProvider(model);
            UploadServiceCommands commands = new UploadServiceCommands(new HtoZWindowlessUploadPlugin(provider));

            Assert.Equal("UploadService", commands.CommandsNamespace);
            Assert.Equal(provider.GetKeys(), commands.GetDisciplinesList());
            Assert.Contains("ModelName", commands.GetDisciplinesList());
            Assert.Equal(new List<long> { -2, -3, -4, -5 }, commands.GetNameFormatKeys().ConvertAll(key => (long)key));
        }

        [Fact]
        public void MappingPageCommitsOnlyWhenEveryLocalFileHasAnUploadedFile()
        {
            ComponentContext context = new ComponentContext();
            MappingUploadTask task = new MappingUploadTask(new HtoZWindowlessUploadPlugin(new App.TeklaModelDataProvider(new Tekla.Structures.Model.Model())), context, new MappingUploadOptions());
            LocalFileMappingServiceCommands commands = new LocalFileMappingServiceCommands(task);
            PluginWeb_LocalFileMappingData picked = new PluginWeb_LocalFileMappingData { CalbedexFiles = new BoxPropertyDropdown { SelectedEntry = new BoxPropertyDropdownEntry { Id = "1" } } };
            PluginWeb_LocalFileMappingData open = new PluginWeb_LocalFileMappingData { CalbedexFiles = new BoxPropertyDropdown() };

            Assert.False(commands.CanCommit(new List<PluginWeb_LocalFileMappingData> { picked, open }));
            Assert.True(commands.CanCommit(new List<PluginWeb_LocalFileMappingData> { picked }));
            commands.Commit(new List<PluginWeb_LocalFileMappingData> { picked });
            Assert.True(context.IsMappingComplete);
        }

        [Fact]
        public void PropertyMappingIsSavedUnderKeyedNamesAndReadBack()
        {
            PropertyConverter converter = new PropertyConverter();

            Dictionary<string, string> saved = converter.ToDictionary(new List<KeyValueRpc_IdString> { new KeyValueRpc_IdString(12, "Level"), new KeyValueRpc_IdString(-1, "Name") });
            List<KeyValueRpc_IdString> read = converter.ToKeyValueList(saved);

            Assert.Equal("Level", saved["#!ID:12"]);
            Assert.Equal("title", saved["#!ID:-1"]);
            KeyValueRpc_IdString level = Assert.Single(read);
            Assert.Equal(12L, (long)level.Key);
            Assert.Equal(new List<long> { 12 }, converter.GetRemovedKeys(saved, new Dictionary<string, string>()).ConvertAll(key => (long)key));
            Assert.True(converter.HasChanged(saved, new Dictionary<string, string> { { "#!ID:12", "Level" }, { "#!ID:-1", "Other" } }));
        }

        [Fact]
        public void DisciplineCommitKeepsAModelPropertyOrTheEnteredConstant()
        {
            string constant = new UploadDataProvider(new HtoZWindowlessUploadPlugin(new App.TeklaModelDataProvider(new Tekla.Structures.Model.Model()))).CreateDisciplineOptions()[0].Value;
            List<KeyValueRpc_IdString> mappings = new List<KeyValueRpc_IdString>
            {
                new KeyValueRpc_IdString(PropertiesConfig_Discipline.fixedDefinitionId, "ModelName"),
                new KeyValueRpc_IdString(DisciplinePropertyProvider.PropertyId, constant)
            };
            PluginWeb_PropertyChanges entered = new PluginWeb_PropertyChanges
            {
                Changes = new List<KeyValueRpc_IdObject> { new KeyValueRpc_IdObject { Key = (Calbedex.Shared.RPC.RPC_ID)(long)DisciplinePropertyProvider.PropertyId, Value = "Architecture" } }
            };

            PluginWeb_DisciplineSelection selection = new DisciplineSelectionBuilder().MapDiscipline(new PluginWeb_DisciplineSelection(), new List<PluginWeb_PropertyChanges> { entered }, mappings);

            Assert.Equal("ModelName", selection.Discipline);
            Assert.False(selection.ConstantDiscipline);
            Assert.Null(selection.SubDiscipline);
            Assert.True(selection.ConstantSubDiscipline);
            Assert.Equal("Architecture", selection.ConstantValueSubDiscipline);
        }

        [Fact]
        public void TitleOfAFileIsTheEnteredTitleOrElseItsCadName()
        {
            FilePropertyHandler title = new UploadPipeline(false, false).Files().Find(handler => handler is CadTitlePropertyHandler);
            PluginWeb_File drawing = new PluginWeb_File { NativeCadName = "A-101.dwg", FileAssetType = ViewKind.Drawing };
            title.ApplyToAll(null, new List<PluginWeb_File> { drawing });
            string message = null;

            Assert.True(title.ProcessFileProperty(null, drawing, "Ground floor", ref message));
            Assert.Equal("Ground floor", drawing.Title);
            Assert.Equal("Ground floor", title.GetFileValue(drawing));
            Assert.True(title.ProcessFileProperty(null, drawing, "", ref message));
            Assert.Equal("A-101", drawing.Title);
            Assert.False(title.ProcessFileProperty(null, new PluginWeb_File { NativeCadName = "B.dwg" }, "x", ref message));
        }
    }

    public class HtoZBuildingServiceTests
    {
        [Fact]
        public void BuildingServiceAsksForTheModelAndMapsItToADocument()
        {
            using (HtoZLocalXmlService service = new HtoZLocalXmlService(path =>
                "<Response status=\"OK\" statusMessage=\"\"><Value Id=\"7\" ModelExternalId=\"ext-1\" FileName=\"tower.ifc\" BuildingId=\"3\" UploadDate=\"86400000\" PackagePath=\"\" GeometrySelection=\"\" FileExternalId=\"\" BoundingVolume=\"\"><UncommittedModelInfo Id=\"5\" UploadedDate=\"0\" /><DrawingInfo DrawingExternalId=\"\" DrawingName=\"A1\" DrawingNumber=\"\" /></Value></Response>"))
            {
                ViewDataService api = new ViewDataService("token", CadProgram.Tekla, service.Address);

                DocumentRecord record = api.GetFolder(42, "ext-1");

                Assert.Equal("/api/BuildingModelFromDrawing", Assert.Single(service.Paths));
                Assert.Contains("siteId=\"42\"", service.Bodies[0]);
                Assert.Equal(7L, record.GetDocumentId());
                Assert.Equal(3L, record.GetVersion());
                Assert.Equal("ext-1", record.GetTitle());
                Assert.Equal("tower.ifc", record.GetAuthor());
            }
        }

        [Fact]
        public void BuildingServiceErrorIsRaisedWithItsStatus()
        {
            using (HtoZLocalXmlService service = new HtoZLocalXmlService(path => "<Response status=\"Denied\" statusMessage=\"no access\" />"))
            {
                ViewDataService api = new ViewDataService("token", CadProgram.Tekla, service.Address);

                RemoteXmlClient.ValidationException2 error = Assert.Throws<RemoteXmlClient.ValidationException2>(() => api.GetFolder(42, "ext-1"));

                Assert.Equal("Denied", error.ErrorType);
                Assert.Equal("no access", error.Message);
            }
        }

        [Fact]
        public void ShardServiceNeedsAnAddressAndNonEmptyTokens()
        {
            string reported = null;
            Action<string, Exception> onError = (message, error) => reported = message;

            Assert.Throws<RemoteXmlClient.ClientException>(() => new HttpServiceFactory(ClientOptions.Create("", "id-token", null, onError, null, default(TimeSpan), 1000, 3)));
            Assert.Contains("The uri is empty", reported);
            ClientOptions noToken = ClientOptions.Create("https://localhost/api", "id-token", null, onError, null, default(TimeSpan), 1000, 3);
            noToken.GetCredentials()[AuthType.ServiceToken] = "";
            Assert.Throws<RemoteXmlClient.ClientException>(() => new HttpServiceFactory(noToken));
            Assert.Contains("ServiceToken", reported);
        }

        [Fact]
        public void ShardServiceListsTheShardsWithTheSessionToken()
        {
            using (HtoZLocalXmlService service = new HtoZLocalXmlService(path => "[{\"shardId\":\"eu\",\"name\":\"Europe\",\"serviceBaseUrl\":\"https://localhost/eu\"}]"))
            {
                HttpServiceFactory factory = new HttpServiceFactory(ClientOptions.Create(service.Address, "id-token", null, null, new Dictionary<string, string>(), default(TimeSpan), 1000, 3));

                ShardInfo shard = Assert.Single(factory.CreateResourceClient(AuthType.NordeBexAuth).GetResources(true));

                Assert.Equal("/api/resources?includeUnavailable=true", Assert.Single(service.Paths));
                Assert.Equal("Bearer id-token", service.Authorizations[0]);
                Assert.Equal("Europe", shard.Name);
                Assert.Equal("https://localhost/eu", shard.ServiceBaseUrl);
            }
        }
    }

    public class HtoZPacketTemplateTests
    {
        [Fact]
        public void PacketTemplateIsCreatedAndReadBackWithItsValues()
        {
            DateTime sent = new DateTime(2024, 5, 6, 7, 8, 9);

            Template template = Template.Create("Sheet {0} sent {1}", new object[] { "A-101", sent });
            Template read = Template.Parse(template);

            Assert.True(read.IsValid);
            Assert.Equal("Sheet {0} sent {1}", read.Text);
            Assert.Equal("A-101", read.Values[0]);
            Assert.Equal(sent, read.Values[1]);
        }
    }

    public class HtoZOptionalTests
    {
        [Fact]
        public void OptionalOfAResultHoldsTheErrorOnlyWhenTheResultFailed()
        {
            Optional2<string> fromOk = Result<int, string>.Ok(5).ToOptional();
            Optional2<string> fromFail = Result<int, string>.Fail("no model").ToOptional();

            Assert.False(fromOk.HasValue());
            Assert.True(fromOk.IsEmpty());
            Assert.True(fromFail.HasValue());
            Assert.False(fromFail.IsEmpty());
            Assert.Equal("no model", fromFail.GetValue());
        }
    }

    public class HtoZHashHelperTests
    {
        [Fact]
        public void CodesHashedOnSeveralThreadsAtOnceMatchTheCodesHashedOneByOne()
        {
            string[] guids = new string[50000];
            string[] expected = new string[guids.Length];
            for (int i = 0; i < guids.Length; i++)
            {
                guids[i] = "ID-" + i + "-part";
                expected[i] = HashHelper2.HashIfNeeded(guids[i], "model-guid", null);
            }

            string[] actual = new string[guids.Length];
            System.Threading.Tasks.Parallel.For(0, guids.Length, new System.Threading.Tasks.ParallelOptions { MaxDegreeOfParallelism = 8 },
                i => actual[i] = HashHelper2.HashIfNeeded(guids[i], "model-guid", null));

            Assert.Equal(expected, actual);
        }
    }

    public class HtoZBoxSubdivisionTests
    {
        [Fact]
        public void SubdivisionPointsOfABoxAwayFromTheOriginLieOnItsFaceCentres()
        {
            List<Vector3D> points = ProcessCleanup.GetSubdivisionPoints(new Vector3D(1, 2, 3), new Vector3D(3, 6, 9));

            Assert.Equal(new[] { "1 4 6", "3 4 6", "2 2 6", "2 6 6", "2 4 3", "2 4 9" },
                points.ConvertAll(p => p.X + " " + p.Y + " " + p.Z));
        }
    }
}
