using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Shared.Services;
using Calbedex.Plugins.Core.Upload.RPC.ClientServices;
using Calbedex.Plugins.Core.Upload.RPC.Commands;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using Xunit;

namespace Garmeza.Tests
{
    /// <summary>
    /// An upload plug-in as ComponentHostBase.Create makes it, over a signed-in session and a web window that records what
    /// the plug-in sends to its page (the client services' calls).
    /// </summary>
    internal sealed class AtoCUploadPlugin : UploadPluginBase
    {
        internal static readonly AtoCRecordingWindow Window = new AtoCRecordingWindow();

        public AtoCUploadPlugin(IPluginDataProvider provider) : base(provider) { }

        protected override IWebViewHost2 CreateClientTarget() => Window;
        protected override void OnCloseConfirmed() { }
        protected override void OnSessionClosing() { }
        internal bool CheckFiles(List<PluginWeb_File> files) => CheckFilesAreValid(files);

        internal static AtoCUploadPlugin Create()
        {
            if (SynchronizationContext.Current == null)
                SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            ThreadingHelper.CaptureContext();
            Window.Calls.Clear();
            AtoCRecordingHost host = new AtoCRecordingHost();
            App.TeklaModelDataProvider provider = new App.TeklaModelDataProvider(new Tekla.Structures.Model.Model());
            return ComponentHostBase.Create<AtoCUploadPlugin>(host, new AtoCSignedInSession(), new object[] { provider });
        }
    }

    /// <summary>The program's web host (PluginRegistry) without its WPF windows: it registers and finds the pages.</summary>
    internal sealed class AtoCRecordingHost : IWebViewHost
    {
        private readonly Dictionary<string, IWebViewHost2> plugins = new Dictionary<string, IWebViewHost2>();
        public readonly List<IWebViewHost2> Launched = new List<IWebViewHost2>();

        public void RegisterPlugin<T>(IWebViewHost2 plugin, List<T> commands, Uri source) where T : ServiceCommands
        {
            plugins[plugin.GetHostName()] = plugin;
            commands?.ForEach(command => plugin.RegisterCommands<ServiceCommands>(command));
        }

        public void ApplyToPlugin<T>(IWebViewHost2 plugin, Action<T> action) where T : BaseClientService, new() => FindPlugin(plugin?.GetHostName())?.UseService(action);
        public IWebViewHost2 FindPlugin(string name) => name != null && plugins.TryGetValue(name, out IWebViewHost2 found) ? found : null;
        public bool ContainsPlugin(IWebViewHost2 plugin) => plugins.ContainsValue(plugin);
        public void LaunchPlugin(IWebViewHost2 plugin) => Launched.Add(plugin);
        public void SafeLaunchPlugin(IWebViewHost2 plugin) => Launched.Add(plugin);
        public IWebViewHost2 GetCurrentPlugin() => Launched.LastOrDefault();
        public IWebViewHost2 GetLastPlugin() => Launched.LastOrDefault();
        public void ScheduleClose() { }
        public void ShutdownCurrent() { }
        public void ClosePlugin(string name) => plugins.Remove(name);
        public IntPtr GetHandle() => IntPtr.Zero;
        public void Dispose() { }
    }

    /// <summary>A web window that records the client-service calls sent to its page.</summary>
    internal sealed class AtoCRecordingWindow : IWebViewHost2
    {
        public readonly List<InvocationRecord> Calls = new List<InvocationRecord>();
        public readonly List<ServiceCommands> Commands = new List<ServiceCommands>();

        public void UseService<T>(Action<T> action) where T : BaseClientService, new()
        {
            T service = new T();
            BlockingCollection<InvocationRecord> requests = new BlockingCollection<InvocationRecord>();
            service.Initialize(requests, new BlockingCollection<PropertyMappingEntry>());
            action(service);
            Calls.AddRange(requests);
        }

        public void RegisterCommands<T>(T commands) where T : ServiceCommands => Commands.Add(commands);
        public void AddClosedHandler(EventHandler handler) { }
        public void RemoveClosedHandler(EventHandler handler) { }
        public string GetHostName() => "upload";
        public void Navigate(ProgramKind kind, string address, ConnectionOptions options) { }
        public void Show() { }
        public void SetUri(Uri uri) { }
        public void Close2() { }
        public bool IsReady() => true;
        public IntPtr GetWindowHandle() => IntPtr.Zero;
        public void SetParentHandle(IntPtr handle) { }
        public void Dispose() { }
    }

    /// <summary>A signed-in session on a web service of the test: what the program reads of it besides the service.</summary>
    internal abstract class SignedInSessionBase : IUploadSessionView
    {
        public readonly ExportJob Project = new ExportJob(new ProjectGroup { Id = 7, Name = "Tower", Revision = 42 });
        public ComponentRegistry GetSessionHost() => null;
        public abstract IProjectContext GetSessionModel();
        public EnvironmentConfig GetSessionOptions() => new EnvironmentConfig(Calbedex.Plugins.Core.RPC.Environment.Local);
        public ModelWrapper GetSessionStatus() => new ModelWrapper(Project);
        public void AddModelChangedHandler(EventHandler<ModelChangedEventArgs> handler) { }
        public void RemoveModelChangedHandler(EventHandler<ModelChangedEventArgs> handler) { }
        public void AddViewChangedHandler(EventHandler<EventArgs> handler) { }
        public void RemoveViewChangedHandler(EventHandler<EventArgs> handler) { }
        public void AddStatusHandler(EventHandler<ContextEventArgs> handler) { }
        public void RemoveStatusHandler(EventHandler<ContextEventArgs> handler) { }
        public void ResetSession() { }
        public void AddModel(ExportJob model) { }
        public void RemoveModel(ExportJob model) { }
        public void RefreshSession() { }
        public string GetAuthToken() => "token";
        public Calbedex.Plugins.Core.RPC.Environment GetEnvironment() => default;
        public virtual bool IsAuthenticated() => true;
        public bool HasSession() => true;
        public bool HasMfaAuthentication() => false;
        public virtual bool TryRequireAccess(PluginFeature feature, bool showMessage) => true;
        public string GetUserFullName() => "Test User";
        public string GetUserEmail() => "user@localhost";
    }

    internal sealed class AtoCSignedInSession : SignedInSessionBase
    {
        public readonly AtoCWebApi WebApi = new AtoCWebApi();
        public override IProjectContext GetSessionModel() => WebApi;
        public List<PluginFeature> Permitted = new List<PluginFeature> { PluginFeature.Upload };
        public override bool TryRequireAccess(PluginFeature feature, bool showMessage) => Permitted.Contains(feature);
    }

    /// <summary>The Calbedex web service of the session, answering from lists the test fills.</summary>
    internal sealed class AtoCWebApi : IPluginWebApi, IProjectContext, IProjectStore
    {
        public readonly List<Document> FmBuildings = new List<Document>();
        public readonly List<TimeRange> Buildings = new List<TimeRange>();
        public readonly List<DrawingStyle> Levels = new List<DrawingStyle>();
        public readonly List<long> AskedProjects = new List<long>();

        public List<TimeRange> GetProjectUsers(long projectId)
        {
            AskedProjects.Add(projectId);
            return Buildings;
        }

        public ModelCollections GetProjectDetails(long projectId, string value)
        {
            AskedProjects.Add(projectId);
            ModelCollections details = new ModelCollections();
            details.SetItems(Levels);
            return details;
        }

        public IPluginWebApi ProgramLink() => this;
        public IPluginWebApi CreateProgramLink(CadProgram program, string version) => this;
        public IProjectRepository SessionEvent() => throw new NotSupportedException();
        public IProjectStore ProjectStore() => this;
        public List<Document> GetDocuments() => FmBuildings;
        public void SetPageSize(int pageSize) => throw new NotSupportedException();
        public bool Matches(SelectionCriteria criteria) => throw new NotSupportedException();
        public SubmitState Submit(List<long> ids) => throw new NotSupportedException();
        public List<ExportRecord> GetExportRecords(string path) => throw new NotSupportedException();
        public ExportRecord GetExportRecord(string id) => throw new NotSupportedException();
        public IPluginHost Credentials() => throw new NotSupportedException();
        public List<string> GetRowValues(long projectId, RowIndex row) => throw new NotSupportedException();
        // The site's limits at each call; the last one stays.
        public readonly Queue<ViewSettings> Summaries = new Queue<ViewSettings>();
        public ViewSettings GetProjectSummary(long projectId, long? id) => Summaries.Count > 1 ? Summaries.Dequeue() : Summaries.Count == 1 ? Summaries.Peek() : new ViewSettings();
        public List<ProjectGroup> GetAllProjects() => throw new NotSupportedException();
        public void DeleteProject(string id) => throw new NotSupportedException();
        public void RegisterUpload(string name, long projectId, string value, CaptureType captureType, DateTime date, Bounds3D bounds) => throw new NotSupportedException();
        public FileRecord GetFileRecord(long projectId, string id) => throw new NotSupportedException();
        public List<FileRecord> GetFileRecords(long projectId) => throw new NotSupportedException();
        public List<TimeRange> GetProjectFiles(long projectId, string value) => throw new NotSupportedException();
        public List<DrawingStyle> GetFilteredFiles(long projectId, List<ItemData> items) => throw new NotSupportedException();
        public CommentBundle CreateFolder(string name, List<string> values, string value, long projectId, bool flag) => throw new NotSupportedException();
        public DocumentRecord GetFolder(long projectId, string id) => throw new NotSupportedException();
        public List<DocumentRecord> GetFolders(long projectId, string value) => throw new NotSupportedException();
        public TimeInterval UpdateFolder(long projectId, ItemMetadata metadata, string value) => throw new NotSupportedException();
        public TimeInterval UpdateFolderSettings(long projectId, DisplayOptions2 options) => throw new NotSupportedException();
        public List<ModelReference> GetModelReferences(long projectId) => throw new NotSupportedException();
    }

    [Collection("AtoC upload plug-in")]
    public class AtoCUploadPageTests
    {
        [Fact]
        public void IfcConfigurationPageOffersTheFilesConfigurationsAndCommitsTheChoiceToEveryIfcFile()
        {
            AtoCUploadPlugin plugin = AtoCUploadPlugin.Create();
            List<PluginWeb_File> files = plugin.GetUploadState2().Files;
            files.Add(new PluginWeb_File { FileAssetType = ViewKind.IFC, IFCConfiguration = "Steel" });
            files.Add(new PluginWeb_File { FileAssetType = ViewKind.IFC, IFCConfiguration = "concrete" });
            files.Add(new PluginWeb_File { FileAssetType = ViewKind.IFC, IFCConfiguration = "Steel" });
            files.Add(new PluginWeb_File { FileAssetType = ViewKind.Drawing, IFCConfiguration = "Drawings" });
            ImportOptions page = new IFCConfigurationService(plugin).GetStructure();
            IFCConfigurationServiceCommands commands = Assert.Single(page.GetItems().OfType<IFCConfigurationServiceCommands>());

            Assert.Equal(new[] { "concrete", "Steel" }, commands.Initialize());
            Assert.False(commands.CanCommit(" "));
            commands.Commit("Steel");

            Assert.Equal("Steel", commands.GetCurrentlySelectedIFCConfig());
            Assert.All(files.Take(3), file => Assert.Equal("Steel", file.IFCConfiguration));
            Assert.Equal("Drawings", files[3].IFCConfiguration);
            InvocationRecord sent = Assert.Single(AtoCUploadPlugin.Window.Calls);
            Assert.Equal("UpdateAngularWebFiles", sent.Method.Name);
            Assert.Equal(3, ((List<PluginWeb_File>)sent.Arguments[0]).Count);
        }

        [Fact]
        public void BuildingPageCommitMakesTheChosenBuildingTheScopeOfTheUpload()
        {
            AtoCUploadPlugin plugin = AtoCUploadPlugin.Create();
            ImportOptions page = new BuildingSelectionStep(plugin, plugin.GetUploadState2()).BuildPageDefinition();
            BuildingSelectorCommands commands = Assert.Single(page.GetItems().OfType<BuildingSelectorCommands>());
            TimeRange wing = new TimeRange { Name = "North wing" };
            wing.SetStartTime(5);
            wing.SetEndTime(9);
            ((AtoCSignedInSession)plugin.GetSessionView()).WebApi.Buildings.Add(wing);

            PluginWeb_Building offered = Assert.Single(commands.Initialize());
            Assert.Equal(42L, Assert.Single(((AtoCSignedInSession)plugin.GetSessionView()).WebApi.AskedProjects));
            Assert.Equal(5L, (long)offered.BuildingId);
            Assert.Equal(9L, (long)offered.BuildingBaseId);

            Assert.True(commands.CanCommit(new PluginWeb_BuildingCommitData { Building = offered }));

            QueryOptions query = plugin.GetUploadState2().Query;
            Assert.Equal(42L, query.Take);
            Assert.Equal(5L, query.Skip);
            Assert.Equal("North wing", plugin.GetUploadState2().GetActiveBuildingName());
            Assert.False(commands.CanCommit(new PluginWeb_BuildingCommitData()));
        }

        [Fact]
        public void FacilityBuildingPageLinksEachFmBuildingToItsBimBuildingAndTakesOnlyALinkedOne()
        {
            AtoCUploadPlugin plugin = AtoCUploadPlugin.Create();
            AtoCWebApi service = ((AtoCSignedInSession)plugin.GetSessionView()).WebApi;
            Document hall = new Document { Name = "Hall" };
            hall.SetPageCount(3);
            hall.SetModifiedTicks(9);
            service.FmBuildings.Add(hall);
            TimeRange wing = new TimeRange { Name = "North wing" };
            wing.SetStartTime(5);
            wing.SetEndTime(9);
            service.Buildings.Add(wing);
            ImportOptions page = new FMBuildingSelector(plugin, plugin.GetUploadState2()).GetStructure();
            BuildingSelectorFMCommands commands = Assert.Single(page.GetItems().OfType<BuildingSelectorFMCommands>());

            PluginWeb_FMBuilding offered = Assert.Single(commands.Initialize());
            Assert.Equal(3, offered.MasterId);
            offered.BimBuildingBaseId = null;
            PluginWeb_FMBuilding linked = commands.GetBuildingInBim(offered);
            Assert.Equal(9L, (long)linked.BimBuildingBaseId.Value);
            Assert.Equal(5L, (long)linked.BimBuilding.BuildingId);

            Assert.False(commands.CanCommit(new PluginWeb_BuildingCommitData { Building = new PluginWeb_Building { BuildingId = 0 } }));
            Assert.Null(plugin.GetUploadState2().Query);
            Assert.True(commands.CanCommit(new PluginWeb_BuildingCommitData { Building = linked.BimBuilding }));
            Assert.Equal(5L, plugin.GetUploadState2().Query.Skip);
        }

        [Fact]
        public void FileCheckRejectsFilesWithoutNameOrIfcConfigurationAndTellsThePage()
        {
            AtoCUploadPlugin plugin = AtoCUploadPlugin.Create();
            List<PluginWeb_File> files = new List<PluginWeb_File>
            {
                new PluginWeb_File { NativeFileGuid = "a", FileName = "plan.ifc", FileAssetType = ViewKind.IFC, IFCConfiguration = "Steel" },
                new PluginWeb_File { NativeFileGuid = "b", FileName = "", FileAssetType = ViewKind.Drawing },
                new PluginWeb_File { NativeFileGuid = "c", FileName = "model.ifc", FileAssetType = ViewKind.IFC }
            };

            Assert.False(plugin.CheckFiles(files));
            Assert.False(plugin.CheckFiles(new List<PluginWeb_File>()));

            List<PluginWeb_ExportResult> sent = AtoCUploadPlugin.Window.Calls.Select(call => (PluginWeb_ExportResult)call.Arguments[0]).ToList();
            Assert.All(sent, result => Assert.Equal(ExportStatus.FAILED, result.Status));
            Assert.Equal(new[] { "b", "c", "", "" }, sent.Select(result => result.FileID ?? ""));
            Assert.Equal(MessageCatalog.NoFilesSelected.GetText(), sent[3].Message);
        }
        [Fact]
        public void LevelCreationPageFlagsTheChosenNewLevelsOfTheSelectedFilesAndRevertsThem()
        {
            AtoCUploadPlugin plugin = AtoCUploadPlugin.Create();
            EntryCopy ground = Level("l1", "Ground floor", "f1");
            EntryCopy roof = Level("l2", "Roof", "f2");
            ModelPropertyHandler handler = new ModelPropertyHandler();
            handler.SetItems(new List<EntryCopy> { ground, roof });
            plugin.GetUploadState2().SaveHandlers(plugin, new List<FilePropertyHandler> { handler });
            ImportOptions page = new ILevelCreationService(plugin, new List<string> { "f1" }).GetStructure();
            LevelCreationServiceCommands commands = Assert.Single(page.GetItems().OfType<LevelCreationServiceCommands>());
            plugin.GetUploadState2().Query = new QueryOptions { Take = 42 };
            DrawingStyle existing = new DrawingStyle { Name = "Ground floor" };
            existing.SetScale(12.0);
            ((AtoCSignedInSession)plugin.GetSessionView()).WebApi.Levels.Add(existing);

            PluginWeb_LevelCreation offered = Assert.Single(commands.Initialize());
            Assert.Equal("Ground floor", offered.Name);
            Assert.True(offered.IsExisting);

            Assert.False(commands.CanCommit(new List<PluginWeb_LevelCreation> { new PluginWeb_LevelCreation { Guid = "l2" } }));
            Assert.True(commands.CanCommit(new List<PluginWeb_LevelCreation> { new PluginWeb_LevelCreation { Guid = "l1" } }));
            commands.Commit(new List<PluginWeb_LevelCreation> { new PluginWeb_LevelCreation { Guid = "l1", IsChosenForExport = true }, new PluginWeb_LevelCreation { Guid = "l2", IsChosenForExport = true } });

            Assert.True(ground.IsFlagged());
            Assert.False(roof.IsFlagged());
            Assert.Equal("UpdateAngularWebFiles", Assert.Single(AtoCUploadPlugin.Window.Calls).Method.Name);
            Assert.True(commands.RevertLevelCreationToLastUploadedState());
            Assert.False(ground.IsFlagged());
        }

        [Fact]
        public void DisciplinePageOffersTheDrawingsAndTheModelsKeysAndReadsTheSavedSelection()
        {
            AtoCUploadPlugin plugin = AtoCUploadPlugin.Create();
            plugin.GetUploadState2().Files.AddRange(new[]
            {
                new PluginWeb_File { NativeFileGuid = "d", FileAssetType = ViewKind.Drawing },
                new PluginWeb_File { NativeFileGuid = "v", FileAssetType = ViewKind.View },
                new PluginWeb_File { NativeFileGuid = "m", FileAssetType = ViewKind.Model }
            });
            ImportOptions page = new UploadDataProvider(plugin).GetStructure();
            DisciplineMappingServiceCommands commands = Assert.Single(page.GetItems().OfType<DisciplineMappingServiceCommands>());

            Assert.Equal(new[] { "d", "v" }, commands.GetMappingFiles().Select(file => file.NativeFileGuid));
            List<KeyValueRpc_IdString> targets = commands.GetTargetProperties();
            Assert.Equal(-1L, (long)targets[0].Key);
            Assert.Equal(-1000L, (long)targets[1].Key);
            Assert.Equal(-1001L, (long)targets[2].Key);
            Assert.Contains("ModelName", targets.Select(target => target.Value));

            plugin.GetUploadState2().UploadSettings.SetExportDiscipline(new PluginWeb_DisciplineSelection { Discipline = "Structure", ConstantSubDiscipline = true, ConstantValueSubDiscipline = "Steel" });
            List<KeyValueRpc_IdString> saved = commands.GetSavedMappings();
            Assert.Equal(new[] { (long)PropertiesConfig_Discipline.fixedDefinitionId, (long)DisciplinePropertyProvider.PropertyId }, saved.Select(entry => (long)entry.Key));
            Assert.Equal("Structure", saved[0].Value);
            Assert.Equal(targets[0].Value, saved[1].Value);
            KeyValueRpc_IdString constant = Assert.Single(commands.GetSavedUserInputMappings());
            Assert.Equal("Steel", constant.Value);
        }

        [Fact]
        public void PropertyMappingPageOffersTheBoxNamePropertiesAndTheModelsKeysUnlessTheProjectIsLocked()
        {
            AtoCUploadPlugin plugin = AtoCUploadPlugin.Create();
            ExportJob project = ((AtoCSignedInSession)plugin.GetSessionView()).Project;
            ImportOptions page = new PropertyUploadHandler(plugin).GetStructure();
            PropertyMappingServiceCommands commands = Assert.Single(page.GetItems().OfType<PropertyMappingServiceCommands>());

            Assert.Equal(new[] { -987L }, commands.GetSourceProperties().Select(entry => (long)entry.Key));
            project.SetOverwriteExisting(true);
            Assert.Equal(new[] { -991L, -987L }, commands.GetSourceProperties().Select(entry => (long)entry.Key));

            List<long> targets = commands.GetTargetProperties().Select(entry => (long)entry.Key).ToList();
            List<long> defaults = PropertyConverter.DefaultKeyValues().Select(entry => (long)entry.Key).ToList();
            Assert.Equal(defaults, targets.Take(defaults.Count));
            Assert.Equal(-1000L, targets[defaults.Count]);
            project.SetIsLocked(true);
            Assert.Equal(defaults, commands.GetTargetProperties().Select(entry => (long)entry.Key));
        }

        [Fact]
        public void LevelMappingPageMapsTheModelLevelsToTheBuildingsLevelsAndRejectsUnknownOnes()
        {
            AtoCUploadPlugin plugin = AtoCUploadPlugin.Create();
            plugin.GetUploadState2().Query = new QueryOptions { Take = 42 };
            DrawingStyle first = new DrawingStyle { Name = "Level 1" };
            first.SetScale(0.0);
            first.SetDescription("x1");
            ((AtoCSignedInSession)plugin.GetSessionView()).WebApi.Levels.Add(first);
            ObjectCopy ground = new ObjectCopy(new PluginData2 { Guid = "a", Name = "Ground" });
            ObjectCopy roof = new ObjectCopy(new PluginData2 { Guid = "b", Name = "Roof" });
            ActiveViewProperty handler = new ActiveViewProperty();
            handler.SetViewItems(new List<ObjectCopy> { ground, roof });
            plugin.GetUploadState2().SaveHandlers(plugin, new List<FilePropertyHandler> { handler });
            ImportOptions page = new LevelMappingSync(plugin, new List<string>()).GetStructure();
            LevelMappingServiceCommands commands = Assert.Single(page.GetItems().OfType<LevelMappingServiceCommands>());

            List<PluginWeb_LevelMapping> mappings = commands.Initialize();
            Assert.Equal(new[] { "a", "b" }, mappings.Select(mapping => mapping.Guid));
            Assert.All(mappings, mapping => Assert.True(mapping.IsEnabled));
            mappings[0].CalbedexLevels.SelectedEntry = mappings[0].CalbedexLevels.Entries.Single(entry => entry.Id == "x1");
            mappings[1].CalbedexLevels.SelectedEntry = LevelMappingSync.CreateNewLevelEntry();
            Assert.True(commands.CanCommit(mappings));
            commands.Commit(mappings);

            Assert.Equal("x1", ground.GetTitle());
            Assert.True(roof.GetIsReadOnly());
            mappings[0].CalbedexLevels.SelectedEntry = new Calbedex.Plugins.Core.Client.Build.Models.PririLor.BoxPropertyDropdownEntry { Key = "k", Id = "gone", DisplayValue = "Removed level" };
            Assert.False(commands.CanCommit(mappings));
            Assert.Equal("SendMessage", AtoCUploadPlugin.Window.Calls.Last().Method.Name);
        }

        private static EntryCopy Level(string guid, string name, string sourceFile)
        {
            PluginData2 level = new PluginData2 { Guid = guid, Name = name, Tags = new List<string> { sourceFile } };
            return new EntryCopy(level);
        }
    }

    [Collection("AtoC upload plug-in")]
    public class AtoCSessionCommandsTests
    {
        [Fact]
        public void SessionCommandsAnswerFromTheOpenSessionAndFallBackWithoutOne()
        {
            AtoCSignedInSession session = new AtoCSignedInSession();
            List<ServiceCommands> registered = new List<ServiceCommands>();
            AtoCUploadPlugin.Create().CollectServices(ref registered);
            Calbedex.Plugins.Core.RPC.Commands.SessionCommands commands = registered.OfType<Calbedex.Plugins.Core.RPC.Commands.SessionCommands>().First();
            Assert.Equal("session", commands.CommandsNamespace);

            PluginProvider.SetProvider(() => session);
            try
            {
                Assert.True(commands.IsLoggedIn());
                Assert.Equal("Tower", commands.GetProjectName());
                Assert.Equal("user@localhost", commands.GetUserEmail());
                Assert.True(commands.IsModulePermittedForProject("Upload"));
                Assert.False(commands.IsModulePermittedForProject("Comments"));
            }
            finally
            {
                PluginProvider.SetProvider(null);
            }

            Assert.False(commands.IsLoggedIn());
            Assert.Equal(string.Empty, commands.GetProjectName());
        }
    }

    public class AtoCLicenceTests
    {
        [Fact]
        public void ProjectLicenceNeedsANameAndTheRightToUploadAndALockedOneNeedsMfa()
        {
            HandleCache cache = new HandleCache(new AtoCSignedInSession());
            ExportJob project = new ExportJob(new ProjectGroup { Name = "Tower", Revision = 42, Items = new List<Flag> { Flag.Upload } });
            Assert.True(cache.ValidateProjectLicense(project));

            project.Outputs = new List<PluginFeature> { PluginFeature.Comments };
            OperationResult readOnly = HandleCache.SetValidateMessageForLicense(new AtoCSignedInSession(), project);
            Assert.Equal(OperationStatus.Invalid, readOnly.GetStatus());
            Assert.Contains("Tower", readOnly.GetValidation().Errors.Single().ErrorMessage);

            ExportJob unnamed = new ExportJob(new ProjectGroup { Name = "", Revision = 42, Items = new List<Flag>() });
            Assert.False(cache.ValidateProjectLicense(unnamed));

            ExportJob locked = new ExportJob(new ProjectGroup { Name = "Tower", Revision = 42, Items = new List<Flag> { Flag.Upload } });
            locked.SetIsLocked(true);
            Assert.Equal(OperationStatus.Cancelled, HandleCache.SetValidateMessageForLicense(new AtoCSignedInSession(), locked).GetStatus());
            Assert.False(cache.ValidateProjectLicense(null));
        }
    }

    public class AtoCMapperTests
    {
        [Fact]
        public void BuildingMapsToTheBuildingModelAndTheModelSettingsToThe3dUpload()
        {
            TimeRange building = ViewBuildingMapper.ToBuildingModel(new BuildingApiClient.ViewBuilding { BuildingID = 5, BaseID = 9, Name = "North wing", CachePath = "cache/5", Tag = "A" });
            Assert.Equal(5L, building.GetStartTime());
            Assert.Equal(9L, building.GetEndTime());
            Assert.Equal("North wing", building.Name);
            Assert.Equal("cache/5", building.GetUnit());
            Assert.Equal("A", building.GetCategory());

            Dataset dataset = new Dataset { UploadSlotGuid = "slot", FileName = "model.ifc", FileExternalId = "ext-1" };
            dataset.SetGeometrySelection("selection");
            dataset.SetBoundingVolume("volume");
            dataset.SetDbeData(new byte[] { 1, 2 });
            DisplayOptions2 settings = new DisplayOptions2 { Target = dataset };
            settings.SetLeft(120);
            settings.SetTop(4);
            settings.SetDepth(150);

            BuildingApiClient.BuildingModel3dUpload upload = BuildingModelUploadMapper.ToBuildingModelUpload(settings);

            Assert.Equal(120, upload.PolygonCount);
            Assert.Equal(4, upload.RoomCount);
            Assert.Equal(150, upload.GrossPolygonCount);
            Assert.Equal(new[] { "slot", "model.ifc", "ext-1", "selection", "volume" },
                new[] { upload.UploadInfo.UploadSlotGuid, upload.UploadInfo.FileName, upload.UploadInfo.FileExternalId, upload.UploadInfo.GeometrySelection, upload.UploadInfo.BoundingVolume });
            Assert.Equal(new byte[] { 1, 2 }, upload.UploadInfo.DbeData);
            Assert.Null(BuildingModelUploadMapper.ToBuildingModelUpload(new DisplayOptions2()).UploadInfo);
        }
    }

    public class AtoCDrawingReaderTests
    {
        [Fact]
        public void DvgDrawingIsReadWithItsLayersAndTheLabelsOnThem()
        {
            XElement label = new XElement(ResourceStrings.LookupString(-337310865),
                new XAttribute(ResourceStrings.LookupString(-337312019), "Door 12"),
                new XAttribute(ResourceStrings.LookupString(-337302555), "1 2 0"),
                new XAttribute(ResourceStrings.LookupString(-337302567), "3 4 0"),
                new XAttribute(ResourceStrings.LookupString(-337332568), "1.5 2.5"),
                new XAttribute(ResourceStrings.LookupString(-337312032), "0.5"),
                new XAttribute(ResourceStrings.LookupString(-337311904), "Center"));
            XElement layer = new XElement(ResourceStrings.LookupString(-337310253),
                new XAttribute(ResourceStrings.LookupString(-337370042), "Notes"),
                new XAttribute(ResourceStrings.LookupString(-337310265), "true"),
                label);
            XElement drawing = new XElement("drawing", new XAttribute(ResourceStrings.LookupString(-337310244), "dvg"), layer, new XElement(label), new XElement("unknown"));
            DrawingLoader.DrawingDocument document = new DrawingLoader.DrawingDocument();

            DrawingLoader.LoadFromXml(drawing, ref document, null);

            DrawingLoader.Layer notes = Assert.Single(document.Layers);
            Assert.Equal("Notes", notes.Name);
            Assert.True(notes.IsOn);
            Assert.Equal(2, document.Entities.Count);
            LabelAnnotation read = Assert.IsType<LabelAnnotation>(document.Entities[0]);
            Assert.Equal("Door 12", read.label);
            Assert.Equal(LabelAnnotation.Alignment.Center, read.textAlignment);
            Assert.Equal(0.5, read.scale);
            Assert.Equal(3.0, read.endPoint.X);
            Assert.Equal(2.5, read.anchor.Y);
        }

        [Fact]
        public void StraightCurveOfADrawingIsLaidOutBetweenItsEnds()
        {
            BezierCurve curve = new BezierCurve(new Vector2D(0, 0), new Vector2D(1, 0), new Vector2D(2, 0), new Vector2D(3, 0), 0, 0, 3.0);

            BoundingBox2 bounds = DrawingLoader.CombineEntities(new List<FormElement> { curve }, false, true, null);

            Assert.Equal(0.0, bounds.Min.X);
            Assert.Equal(3.0, bounds.Max.X);
            Assert.Equal(0.0, bounds.Max.Y);
        }

        [Fact]
        public void CommentBoxRecordIsReadBackFromItsOwnXml()
        {
            SegmentRecord box = new DefaultOptionProvider(new SegmentRecord("Box 3", new Vector2D(1.5, 2.5), true, new Vector3D(1, 2, 3), new Vector3D(4, 5, 6), 0));

            SegmentRecord read = (SegmentRecord)FormElement.ParseElement(box.ToXml(false, 5), 0);

            Assert.IsType<DefaultOptionProvider>(read);
            Assert.Equal("Box 3", read.Name);
            Assert.True(read.IsEnabled);
            Assert.Equal(2.5, read.Position.Y);
            Assert.Equal(6.0, read.EndPoint.Z);
        }
    }

    public class AtoCCallDispatcherTests
    {
        private sealed class EmptyOnNull : IStringConverter<object>
        {
            public string ConvertToText(object value) => string.Empty;
            public object ConvertNullToEmpty(object value) => value ?? string.Empty;
        }

        [Fact]
        public void PayloadOfARequestIsItsPartAfterTheMethodName()
        {
            CallDispatcher<object, object> dispatcher = new CallDispatcher<object, object>(new object(), new EmptyOnNull());

            Assert.Equal("{\"value\":{\"a\":1}}", dispatcher.ExtractPayload("call@GetInfo@{\"value\":{\"a\":1}}"));
        }
    }

    public class AtoCTempReaderTests
    {
        [Fact]
        public void ConverterOutputReaderDeletesItsFolderWhenDisposed()
        {
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            System.IO.Directory.CreateDirectory(folder);
            string file = System.IO.Path.Combine(folder, "out.txt");
            System.IO.File.WriteAllText(file, "A 1");

            using (ProcessRunner.TempDirectoryReader reader = new ProcessRunner.TempDirectoryReader(file))
            {
                Assert.Equal("A 1", reader.ReadLine());
            }

            Assert.False(System.IO.Directory.Exists(folder));
        }
    }
}
