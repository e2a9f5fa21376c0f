using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using Xunit;

namespace Garmeza.Tests
{
    // Jobs of 002_Tekla2022/src, folders S-Z and _.
    public class Tekla2022StoZTests
    {
        private const string BindingFile =
            "<root><configuration><runtime>" +
            "<assemblyBinding xmlns=\"urn:schemas-microsoft-com:asm.v1\">" +
            "<dependentAssembly><assemblyIdentity name=\"Newtonsoft.Json\" publicKeyToken=\"30ad4fe6b2a6aeed\" />" +
            "<bindingRedirect oldVersion=\"0.0.0.0-13.0.0.0\" newVersion=\"12.0.0.0\" /></dependentAssembly>" +
            "<dependentAssembly><assemblyIdentity name=\"Newtonsoft.Json\" publicKeyToken=\"30ad4fe6b2a6aeed\" />" +
            "<bindingRedirect oldVersion=\"0.0.0.0-13.0.0.0\" newVersion=\"13.0.0.0\" /></dependentAssembly>" +
            "<dependentAssembly><assemblyIdentity name=\"NoToken\" />" +
            "<bindingRedirect oldVersion=\"0.0.0.0-2.0.0.0\" newVersion=\"2.0.0.0\" /></dependentAssembly>" +
            "</assemblyBinding></runtime></configuration></root>";

        [Fact]
        public void AssemblyBindingsKeepTheLatestRedirectAndSkipEntriesWithoutToken()
        {
            Dictionary<string, PluginInfo> bindings = AssemblyBindingReader.ReadAssemblyBindings(BindingFile);

            PluginInfo json = Assert.Single(bindings).Value;
            Assert.Equal("30ad4fe6b2a6aeed", json.Name);
            Assert.Equal(new Version(13, 0, 0, 0), json.Version);
        }

        [Fact]
        public void AssemblyBindingsOfABrokenFileAreEmpty()
        {
            Assert.Empty(AssemblyBindingReader.ReadAssemblyBindings("<root><configuration>"));
        }

        [Fact]
        public void TokenHashesAreUrlSafeSha256()
        {
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", TokenHasher.ComputeSha256Hex("abc"));
            // SHA-256 of "abc" in base64 is "ungWv48Bz+pBQUDeXa4iI7ADYaOWF3qctBD/YfIAFa0=".
            Assert.Equal("ungWv48Bz-pBQUDeXa4iI7ADYaOWF3qctBD_YfIAFa0", TokenHasher.ToUrlSafeHash(System.Text.Encoding.UTF8.GetBytes("abc")));
            Assert.Null(TokenHasher.ToUrlSafeHash((byte[])null));
        }

        [Fact]
        public void FolderPathRunsFromTheRootToTheFolder()
        {
            PluginWeb_Folder leaf = new PluginWeb_Folder { ID = 3, Name = "Leaf", ParentID = 2 };
            PluginWeb_Folder sub = new PluginWeb_Folder { ID = 2, Name = "Sub", ParentID = 1, Children = new List<PluginWeb_Folder> { leaf } };
            PluginWeb_Folder root = new PluginWeb_Folder { ID = 1, Name = "Root", Children = new List<PluginWeb_Folder> { sub } };
            List<PluginWeb_Folder> folders = new List<PluginWeb_Folder> { root };

            Assert.Equal("Root/Sub/Leaf", FolderPathBuilder.BuildPath((LongId?)3, folders));
            Assert.Equal(string.Empty, FolderPathBuilder.BuildPath((LongId?)null, folders));
            Assert.Equal(string.Empty, FolderPathBuilder.BuildPath((LongId?)9, folders));
        }

        [Fact]
        public void LevelMappingOfTheServiceBecomesTheLevelLists()
        {
            BuildingApiClient.LevelMapping mapping = new BuildingApiClient.LevelMapping
            {
                Levels = new List<BuildingApiClient.ViewLevel>
                {
                    new BuildingApiClient.ViewLevel { Name = "Level 1", ExternalID = "L1", Elevation = 3.5, DefaultDrawingName = "Plan 1", DefaultDrawingExternalID = "D1", UserType = BuildingApiClient.LevelUserTypeEnum.Mezzanin }
                },
                ElevationMappings = new List<BuildingApiClient.ResponseLevelsElevationMapping>
                {
                    new BuildingApiClient.ResponseLevelsElevationMapping { Elevation = 7.0, ExternalID = "L2" }
                }
            };

            ItemLists lists = mapping.ToViewModel();

            ServerEntry level = Assert.Single(lists.GetPrimaryItems());
            Assert.Equal("Level 1", level.Name);
            Assert.Equal("L1", level.GetDescription());
            Assert.Equal(3.5, level.GetTimeout());
            Assert.Equal("Plan 1", level.GetHost());
            Assert.Equal("D1", level.GetPath());
            Assert.Equal(AuthOptions.Mezzanin, level.GetOwner());
            Assert.Single(lists.GetSecondaryItems());
            Assert.Equal(BuildingApiClient.LevelUserTypeEnum.Parterre, AuthOptions.Parterre.ToLevelUserTypeEnum());
        }

        [Fact]
        public void DrawingKindsMapToTheServiceTypesAndUnknownKindsFail()
        {
            Assert.Equal(BuildingApiClient.DrawingTypeEnum.Section, DrawingKind.Section.ToDrawingType());
            Assert.Throws<UnsupportedEnumException>(() => ((DrawingKind)999).ToDrawingType());
        }

        [Fact]
        public void ServiceConfigurationRefusesAnEmptyCredential()
        {
            string logged = null;
            ServiceConfig config = ServiceConfig.Create("https://localhost/", "", "token", (message, error) => logged = message, null, TimeSpan.Zero, 1024, 3);
            Assert.Equal(TimeSpan.FromSeconds(30), config.GetTimeout());
            config.Validate();

            config.GetCredentials()[AuthenticationKind.NordeBexAuth] = "";
            ClientException error = Assert.Throws<ClientException>(() => config.Validate());
            Assert.Contains("NordeBexAuth", error.Message);
            Assert.Equal(error.Message, logged);
        }

        [Fact]
        public async Task RetryHandlerRetriesOnlyBusyAnswers()
        {
            RetryHandler retry = new RetryHandler(1, 2);
            int calls = 0;
            int result = await retry.ExecuteWithRetry(() =>
            {
                calls++;
                if (calls < 3)
                {
                    throw new ApiException("busy", 503, null, null, null);
                }
                return Task.FromResult(calls);
            });
            Assert.Equal(3, result);

            calls = 0;
            await Assert.ThrowsAsync<ApiException>(() => retry.ExecuteWithRetry<int>(() =>
            {
                calls++;
                throw new ApiException("bad", 400, null, null, null);
            }));
            Assert.Equal(1, calls);
        }
            [Fact]
        public void CsvRecordsKeepQuotedCommasQuotesAndLineBreaks()
        {
            string csv = "a,\"b,c\",\"say \"\"hi\"\"\"\n\n\"two\nlines\",x\n";
            List<string> record = new List<string>();
            using (CsvRecordReader reader = new CsvRecordReader(new System.IO.StringReader(csv)))
            {
                Assert.True(reader.ReadRecord(record));
                Assert.Equal(new[] { "a", "b,c", "say \"hi\"" }, record);
                Assert.True(reader.ReadRecord(record));
                Assert.Empty(record);
                Assert.True(reader.ReadRecord(record));
                Assert.Equal(new[] { "two" + Environment.NewLine + "lines", "x" }, record);
                Assert.False(reader.ReadRecord(record));
            }
        }

        [Fact]
        public void CsvBlankLinesAreSkippedOrEndTheReadingAsAsked()
        {
            List<string> record = new List<string>();
            CsvRecordReader skipping = new CsvRecordReader(new System.IO.StringReader("a\n\nb\n"), BlankLineMode.SkipEmpty);
            Assert.True(skipping.ReadRecord(record));
            Assert.True(skipping.ReadRecord(record));
            Assert.Equal("b", Assert.Single(record));

            CsvRecordReader stopping = new CsvRecordReader(new System.IO.StringReader("a\n\nb\n"), BlankLineMode.SkipOrStop);
            Assert.True(stopping.ReadRecord(record));
            Assert.False(stopping.ReadRecord(record));
            Assert.Throws<ArgumentNullException>(() => stopping.ReadRecord(null));
        }
            [Fact]
        public void CommandFactoryMessagesBreakLinesFormatAndJoin()
        {
            CommandFactory.Message message = new CommandFactory.Message("Line {0}\\nLine {1}", 1, 2);
            Assert.Equal("Line 1" + Environment.NewLine + "Line 2", message.FormatText());
            Assert.Equal("Line 1\\nLine 2", message.Localize());

            CommandFactory.CompositeMessage joined = CommandFactory.Join(new List<CommandFactory.IMessage> { new CommandFactory.Message("a"), new CommandFactory.Message("b {0}", 3) });
            Assert.Equal("a\nb 3", joined.FormatText());
            Assert.False(joined.IsEmpty());
            Assert.True(CommandFactory.Combine(new CommandFactory.IMessage[] { new CommandFactory.Message(string.Empty) }).IsEmpty());
        }
            [Fact]
        public void SiteOfTheServiceBecomesTheSiteSummary()
        {
            BuildingApiClient.ViewSite site = new BuildingApiClient.ViewSite
            {
                ID = 5,
                Name = "Campus",
                Applications = new List<BuildingApiClient.ApplicationTypeEnum> { BuildingApiClient.ApplicationTypeEnum.CalbedexFM, BuildingApiClient.ApplicationTypeEnum.PureBIM },
                AdminSiteRightsID = 9,
                ProxyUrl = "https://localhost/proxy"
            };

            ProjectSummary summary = site.ToSiteInfo();

            Assert.Equal(5, summary.Id);
            Assert.Equal("Campus", summary.Name);
            Assert.Equal(new List<SiteApplication> { SiteApplication.CalbedexFM, SiteApplication.PureBIM }, summary.Applications);
            Assert.Equal(9, summary.AdminSiteRightsId);
            Assert.Equal("https://localhost/proxy", summary.ProxyUrl);
            Assert.Null(((BuildingApiClient.ViewSite)null).ToSiteInfo());
        }

        [Fact]
        public void KeyParserReadsOptionalIdsFromJson()
        {
            KeyParser parser = new KeyParser();
            Assert.Equal(42L, (long)Newtonsoft.Json.JsonConvert.DeserializeObject<LongId?>("\"42\"", parser).Value);
            Assert.Equal(7L, (long)Newtonsoft.Json.JsonConvert.DeserializeObject<LongId?>("7", parser).Value);
            Assert.Null(Newtonsoft.Json.JsonConvert.DeserializeObject<LongId?>("\"\"", parser));
            Assert.Throws<Newtonsoft.Json.JsonSerializationException>(() => Newtonsoft.Json.JsonConvert.DeserializeObject<LongId?>("\"x1\"", parser));
        }
            [Fact]
        public void BindingFileIsReadAsOneDocumentOfItsConfigurations()
        {
            string path = System.IO.Path.GetTempFileName();
            try
            {
                System.IO.File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<configuration><runtime>" +
                    "<assemblyBinding xmlns=\"urn:schemas-microsoft-com:asm.v1\"><dependentAssembly>" +
                    "<assemblyIdentity name=\"Clipper2Lib\" publicKeyToken=\"ddeb3f68c442d6e4\" />" +
                    "<bindingRedirect oldVersion=\"0.0.0.0-1.5.4.0\" newVersion=\"1.5.4.0\" />" +
                    "</dependentAssembly></assemblyBinding></runtime></configuration>");

                string content = FileContentLoader.LoadCleanedText(path);

                Assert.StartsWith("<root><configuration>", content.Replace("\r\n", string.Empty));
                PluginInfo clipper = AssemblyBindingReader.ReadAssemblyBindings(content)["Clipper2Lib"];
                Assert.Equal(new Version(1, 5, 4, 0), clipper.Version);
            }
            finally
            {
                System.IO.File.Delete(path);
            }
            Assert.Equal(string.Empty, FileContentLoader.LoadCleanedText(path));
        }
            [Fact]
        public void DatesOfAListAndTheirUtcText()
        {
            DateTime early = new DateTime(2026, 3, 1, 8, 0, 0, DateTimeKind.Utc);
            DateTime late = new DateTime(2026, 12, 10, 21, 5, 7, 450, DateTimeKind.Utc);
            DateTime?[] dates = { null, late, early };

            Assert.Equal(early, DateTimeUtils.MinDate(dates));
            Assert.Equal(late, DateTimeUtils.MaxDate(dates));
            Assert.Null(DateTimeUtils.MinDate(null));
            Assert.Equal("2026-12-10T21:05:07.450Z", DateTimeUtils.FormatUtc(late));
        }
            [Fact]
        public void LayoutSettingsReadWhatTheirVersionHoldsAndNeedAGuid()
        {
            bool error;
            LayoutSettings v2 = new LayoutSettings("<layout><TeklaElement version=\"2\" boundingBoxWidth=\"1.5\" boundingBoxHeight=\"#\" name=\"#\" guid=\"g-1\" translationOffset=\"7\" /></layout>", out error);
            Assert.False(error);
            Assert.Equal(1.5, v2.GetOriginX());
            Assert.Equal(0d, v2.GetSizeX());
            Assert.Null(v2.GetLabel());
            Assert.Equal("g-1", v2.GetName());
            Assert.Equal(1d, v2.GetOpacity());
            Assert.Equal(0d, v2.GetRotation());

            LayoutSettings v4 = new LayoutSettings("<layout><TeklaElement version=\"4\" name=\"Plan\" guid=\"g-2\" translationScaleFactorXInMeters=\"0.5\" translationScaleFactorYInMeters=\"true\" translationOffset=\"7\" translationRelativeToFloor=\"2\" translationFloor=\"99\" /></layout>", out error);
            Assert.False(error);
            Assert.Equal("Plan", v4.GetLabel());
            Assert.Equal(0.5, v4.GetOpacity());
            Assert.True(v4.GetIsEnabled());
            Assert.Equal(7d, v4.GetRotation());
            Assert.Equal((ElementKind)2, v4.GetKind());
            Assert.Equal(99L, v4.GetTimestamp());

            new LayoutSettings("<layout><TeklaElement version=\"2\" name=\"x\" /></layout>", out error);
            Assert.True(error);
            new LayoutSettings("<layout />", out error);
            Assert.True(error);
        }

        [Fact]
        public void CompositeErrorCountsRepeatedMessagesOnce()
        {
            CompositeException error = new CompositeException(new List<Exception> { new Exception("disk full"), new Exception(" "), new Exception("disk full"), new Exception("timeout") });

            Assert.Equal("disk full (2 times)" + Environment.NewLine + "timeout", error.GetDistinctMessages());
        }

        [Fact]
        public void RequiredValueIsReadOnlyWhenItWasSet()
        {
            RequiredValue<int> set = 5;
            Assert.Equal(5, set.GetValue());

            RequiredValue<int> missing = RequiredValue<int>.Create("Level count");
            InvalidOperationException error = Assert.Throws<InvalidOperationException>(() => missing.GetValue());
            Assert.Contains("Level count", error.Message);
            Assert.Throws<InvalidOperationException>(() => missing.GetRequired("levels"));
        }
    }

    // The upload page's command class of the older PluginCore world (002_Tekla2022/src/Upload/RPC/Commands).
    public class Tekla2022StoZUploadCommandTests
    {
        private sealed class RecordingHost : PluginCore.Upload.RPC.Commands.IUploadHost, PluginCore.Upload.RPC.Commands.IDrawingDisciplines
        {
            public readonly PluginCore.Shared.Models.BuildingModel Building = new PluginCore.Shared.Models.BuildingModel { BuildingID = 4 };
            public List<string> MovedFiles;
            public int MovedToFolder;

            public PluginCore.Shared.Interfaces.IUiService GetUiService() => null;
            public PluginCore.Upload.RPC.Models.PluginWeb_IFCConfigurationData GetIFCConfigurationData() => null;
            public bool CreateCustomWindow(string windowName) => false;
            public PluginCore.Upload.RPC.Commands.UploadConfigurationData GetConfigurationData() => new PluginCore.Upload.RPC.Commands.UploadConfigurationData { VisibleBuilding = Building };
            public PluginWeb_UploadComponentInfo GetInitializationData() => null;
            public List<PluginCore.Upload.RPC.Models.PluginWeb_File> CheckFileDataStatusAndGetUpdatedFilesIfExist() => null;
            public PluginCore.Upload.RPC.Models.PluginWeb_FilePreview GetPreviewData(string guid) => null;
            public void ExportReq(List<PluginCore.Upload.RPC.Models.PluginWeb_File> filesToExport, string logMessage) { }
            public void CancelExport() { }
            public void UpdateFilesToUpload(List<PluginCore.Upload.RPC.Models.PluginWeb_File> filesToUpload) { }
            public PluginCore.Upload.RPC.Commands.IDrawingDisciplines GetTeklaDrawingDiscipline() => this;
            public List<PluginCore.Upload.RPC.Models.PluginWeb_Folder> GetFolders() => null;
            public bool ChangeFolderForFiles(List<string> affectedFilesIds, int folderId)
            {
                MovedFiles = affectedFilesIds;
                MovedToFolder = folderId;
                return true;
            }
            public bool ChangePropertyValueForFiles(List<string> affectedFilesIds, int propertyMasterId, object newValue) => false;
            public List<string> GetDisciplinesList() => new List<string> { "Architecture" };
            public string GetDisciplineKeyValue(string viewId, string disciplineKey) => disciplineKey + "-" + viewId;
        }

        [Fact]
        public void UploadPageCommandsReachTheUploadHost()
        {
            RecordingHost host = new RecordingHost();
            PluginCore.Upload.RPC.Commands.UploadServiceCommands commands = new PluginCore.Upload.RPC.Commands.UploadServiceCommands(host);

            Assert.Equal("UploadService", commands.CommandsNamespace);
            Assert.Same(host.Building, commands.GetSelectedBuildingModel());
            Assert.Equal(new List<string> { "Architecture" }, commands.GetDisciplinesList());
            Assert.Equal("A-view-1", commands.GetDisciplineValue("view-1", "A"));
            Assert.True(commands.ChangeFolderForFiles(new List<string> { "f1" }, 7));
            Assert.Equal(new List<string> { "f1" }, host.MovedFiles);
            Assert.Equal(7, host.MovedToFolder);
        }
    }
}
