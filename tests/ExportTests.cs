using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Linq;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using Calbedex.Plugins.Core.Validation.VersionValidation;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Xunit;

namespace Garmeza.Tests
{
    /// <summary>The Calbedex web service of an export: it hands out upload ids and knows the project's other models.</summary>
    internal sealed class ExportWebApi : IPluginWebApi, IProjectContext, IProjectRepository
    {
        public readonly List<int> AskedUploadIds = new List<int>();
        public readonly List<ModelReference> References = new List<ModelReference>();

        public int MissingUploadIds;

        public List<string> GetRowValues(long projectId, RowIndex row)
        {
            int count = row.GetIndex();
            AskedUploadIds.Add(count);
            return Enumerable.Range(1, count - MissingUploadIds).Select(i => "upload-" + i).ToList();
        }

        public ViewSettings GetProjectSummary(long projectId, long? id) => new ViewSettings();
        public List<ModelReference> GetModelReferences(long projectId) => References;
        public IPluginWebApi ProgramLink() => this;
        public IPluginWebApi CreateProgramLink(CadProgram program, string version) => this;
        public IProjectRepository SessionEvent() => this;
        public readonly List<(LongId Folder, SnapshotRoot Model, long Project)> ExportedModels = new List<(LongId, SnapshotRoot, long)>();
        public void ExportFolders(LongId id, SnapshotRoot root, List<BuildingModelSource> sources, long projectId) => ExportedModels.Add((id, root, projectId));
        public Category GetCategory(LongId id, List<long> ids) => throw new NotSupportedException();
        public List<IPluginItem> GetItems() => throw new NotSupportedException();
        public IPluginItem GetItem(LongId id) => throw new NotSupportedException();
        public List<ItemModel> GetItemModels() => throw new NotSupportedException();
        public IFlagsHolder GetFlags(long id) => throw new NotSupportedException();
        public ConfigPayload GetConfig() => throw new NotSupportedException();
        public IPluginItem GetRootItem() => throw new NotSupportedException();
        public Snapshot GetSnapshot() => throw new NotSupportedException();
        public LongId CreateItem(LongId parentId, string name) => throw new NotSupportedException();
        public void DeleteItem(LongId id) => throw new NotSupportedException();
        public DrawingSet GetDrawingSet(long projectId, List<DrawingSetItem> items) => throw new NotSupportedException();
        public BoundsCheckResult GetBounds(long projectId, List<BoundedItem> items) => throw new NotSupportedException();
        public QueryParameters BuildQuery(LongId id, List<ValueHolder> values) => throw new NotSupportedException();
        public IProjectStore ProjectStore() => throw new NotSupportedException();
        public IPluginHost Credentials() => throw new NotSupportedException();
        public ModelCollections GetProjectDetails(long projectId, string value) => throw new NotSupportedException();
        public List<TimeRange> GetProjectUsers(long projectId) => throw new NotSupportedException();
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
        public readonly List<DisplayOptions2> UpdatedModels = new List<DisplayOptions2>();
        public TimeInterval UpdateFolderSettings(long projectId, DisplayOptions2 options)
        {
            UpdatedModels.Add(options);
            return new TimeInterval { BuildingModelId = 100 + UpdatedModels.Count, BuildingModelBaseId = 100 };
        }
    }

    /// <summary>
    /// The binary store of the web service (https://localhost/BinaryStore/, the upload target of the Local environment): the
    /// client posts its commands through WebRequest, so the test registers this store for the address and keeps the commands.
    /// </summary>
    internal sealed class FakeBinaryStore
    {
        internal const string Address = "https://localhost/BinaryStore/";
        public readonly List<XElement> Commands = new List<XElement>();
        public string Reply = "<Response result=\"OK\" />";
        private static FakeBinaryStore current;

        internal static FakeBinaryStore Open()
        {
            if (current == null)
                WebRequest.RegisterPrefix(Address, new Creator());
            return current = new FakeBinaryStore();
        }

        private sealed class Creator : IWebRequestCreate
        {
            public WebRequest Create(Uri uri)
            {
                Request request = (Request)FormatterServices.GetUninitializedObject(typeof(Request));
                request.Store = current;
                request.Body = new MemoryStream();
                return request;
            }
        }

        private sealed class Request : HttpWebRequest
        {
            internal FakeBinaryStore Store;
            internal MemoryStream Body;
            private Request() : base(null, default(StreamingContext)) { }
            public override string Method { get; set; }
            public override string ContentType { get; set; }
            public override long ContentLength { get; set; }
            public override int Timeout { get; set; }
            public override Stream GetRequestStream() => Body;
            public override WebResponse GetResponse()
            {
                Store.Commands.Add(XElement.Parse(Encoding.UTF8.GetString(Body.ToArray())));
                Response response = (Response)FormatterServices.GetUninitializedObject(typeof(Response));
                response.Reply = Store.Reply;
                return response;
            }
        }

        private sealed class Response : HttpWebResponse
        {
            private Response() : base(null, default(StreamingContext)) { }
            internal string Reply;
            public override Stream GetResponseStream() => new MemoryStream(Encoding.UTF8.GetBytes(Reply));
            public override void Close() { }
            protected override void Dispose(bool disposing) { }
        }
    }

    /// <summary>A signed-in session (unless the test signs it out) on the export's web service.</summary>
    internal sealed class ExportSession : SignedInSessionBase
    {
        public readonly ExportWebApi WebApi = new ExportWebApi();
        public override IProjectContext GetSessionModel() => WebApi;
        public bool SignedIn = true;
        public override bool IsAuthenticated() => SignedIn;
    }

    /// <summary>
    /// The upload plug-in of the start's box-add command over the stand-in model, as its window leaves it when the user
    /// confirms the upload: the model's data read, its file offered, a base point chosen. The window's preparation
    /// (UploadPluginBase.CanClose) runs WPF pages, so the test sets the model's data where CanClose keeps it.
    /// </summary>
    internal static class BoxAddUpload
    {
        internal static AtoCUploadPlugin Create(ExportSession session, Model model)
        {
            if (System.Threading.SynchronizationContext.Current == null)
                System.Threading.SynchronizationContext.SetSynchronizationContext(new System.Threading.SynchronizationContext());
            ThreadingHelper.CaptureContext();
            ValidationState.Initialize(new CADVersion(CadProgram.Tekla, "Tekla Structures", "2021.0", "2021.0", "1.0", null), new PluginVersion("2.3.1"));
            PluginProvider.SetProvider(() => session);
            AtoCUploadPlugin plugin = ComponentHostBase.Create<AtoCUploadPlugin>(new AtoCRecordingHost(), session, new object[] { new App.TeklaModelDataProvider(model) });
            ImportResult modelData = ImportResult.Create(plugin.GetUploadSession());
            typeof(UploadPluginBase).GetField("uploadState", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(plugin, modelData);
            plugin.GetUploadState2().Load(session.WebApi, 0, 42, modelData);
            plugin.GetUploadState2().Tracker.Select(modelData.GetAttachments().Last());
            return plugin;
        }

        /// <summary>The user confirms the upload of the offered files; returns what the page was sent about the export.</summary>
        internal static List<PluginWeb_ExportResult> Confirm(AtoCUploadPlugin plugin)
        {
            AtoCUploadPlugin.Window.Calls.Clear();
            plugin.UploadSelectedFiles(plugin.GetUploadState2().FilesUpload.Select(file => file.NativeFileGuid).ToList(), new PluginWeb_UploadExportSettings());
            return AtoCUploadPlugin.Window.Calls.Where(call => call.Method.Name == "ExportProcessingInfoUI").Select(call => (PluginWeb_ExportResult)call.Arguments[0]).ToList();
        }
    }

    [Collection("AtoC upload plug-in")]
    public class BoxAddExportTests
    {
        [Fact]
        public void ConfirmedUploadRunsTheModelExportAndItsResultReachesThePage()
        {
            ExportSession session = new ExportSession();
            FakeBinaryStore store = FakeBinaryStore.Open();
            Model model = new Model();
            Beam beam = new Beam { Name = "B1", Solid = new Solid { MinimumPoint = new Point(0, 0, 0), MaximumPoint = new Point(6000, 300, 500) } };
            beam.Insert();
            try
            {
                AtoCUploadPlugin plugin = BoxAddUpload.Create(session, model);
                new ModelFileNameResolver(model, plugin, new DrawingExporter(model)).Start();

                List<PluginWeb_ExportResult> sent = BoxAddUpload.Confirm(plugin);

                // one model of one base point exported: the stage after the model's steps (10 + 75) and the packaging (90)
                Assert.Contains(sent, result => result.Status == ExportStatus.PROCESSING && result.ProcessingProgressInfo?.Percent == 85);
                Assert.Contains(sent, result => result.Status == ExportStatus.PROCESSING && result.ProcessingProgressInfo?.Percent == 90
                    && result.ProcessingProgressInfo.Text == MessageCatalog.PreparingUpload.GetText());
                // the package reached the web service: one upload id reserved, the model's archive stored under it, the model's
                // settings (its bounding volume, the oriented box of the model step) handed over
                Assert.Equal(new List<int> { 1 }, session.WebApi.AskedUploadIds);
                XElement upload = Assert.Single(store.Commands);
                Assert.Equal("Upload3", (string)upload.Attribute("name"));
                Assert.Contains(upload.Descendants(), e => e.Value == "upload-1");
                Assert.Contains(upload.Descendants(), e => e.Value.EndsWith(".zip"));
                DisplayOptions2 modelSettings = Assert.Single(session.WebApi.UpdatedModels);
                Assert.Equal("box", XElement.Parse(((Dataset)modelSettings.Target).GetBoundingVolume()).Name.LocalName);
                // then the model goes into the project's folder (the document's payload builder), with the upload's model ids,
                // and the page gets the export's end: the upload at 100%, the service processing it
                var exported = Assert.Single(session.WebApi.ExportedModels);
                Assert.Equal(42L, exported.Project);
                Assert.Equal(101L, exported.Model.Details.BuildingModelId);
                PluginWeb_ExportResult last = sent.Last();
                Assert.Equal(ExportStatus.PROCESSING, last.Status);
                Assert.Equal(100, last.ProcessingProgressInfo?.Percent);
            }
            finally
            {
                beam.Delete();
                PluginProvider.SetProvider(null);
            }
        }

        [Fact]
        public void BoxAddExportCarriesEachBeamsNameAndProfileInTheUploadsData()
        {
            ExportSession session = new ExportSession();
            FakeBinaryStore store = FakeBinaryStore.Open();
            Model model = new Model();
            Beam column = new Beam(Beam.BeamTypeEnum.COLUMN) { Name = "COLUMN", Profile = { ProfileString = "HEA300" }, Solid = new Solid { MinimumPoint = new Point(0, 0, 0), MaximumPoint = new Point(300, 300, 4000) } };
            Beam beam = new Beam { Name = "BEAM", Profile = { ProfileString = "IPE200" }, Solid = new Solid { MinimumPoint = new Point(0, 0, 4000), MaximumPoint = new Point(6000, 200, 4200) } };
            column.Insert();
            beam.Insert();
            try
            {
                AtoCUploadPlugin plugin = BoxAddUpload.Create(session, model);
                new ModelFileNameResolver(model, plugin, new DrawingExporter(model)).Start();
                BoxAddUpload.Confirm(plugin);

                // the uploaded archive's Data.xml: one element per beam, its report properties under Tekla's names as the upload shows them
                string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                string archive = folder + ".zip";
                File.WriteAllBytes(archive, Convert.FromBase64String(Assert.Single(store.Commands).Element("fileData").Value));
                System.IO.Compression.ZipFile.ExtractToDirectory(archive, folder);
                XElement data = XDocument.Load(Path.Combine(folder, "Data.xml")).Root;
                File.Delete(archive);
                Directory.Delete(folder, true);
                foreach (Beam part in new[] { column, beam })
                {
                    XElement element = Assert.Single(data.Element("Elements").Elements(), e => (string)e.Attribute("ObjectGuid") == part.Identifier.GUID.ToString());
                    Assert.Equal(part.Name, (string)element.Attribute("Name"));
                    Assert.Contains(element.Elements(), p => (string)p.Attribute("name") == "Name" && p.Attributes().Any(a => a.Value == part.Name));
                    Assert.Contains(element.Elements(), p => (string)p.Attribute("name") == "Profile" && p.Attributes().Any(a => a.Value == part.Profile.ProfileString));
                }
            }
            finally
            {
                beam.Delete();
                column.Delete();
                PluginProvider.SetProvider(null);
            }
        }

        [Fact]
        public void ExportedGridsTakeEverySpacingInTheModelsUnit()
        {
            Tekla.Structures.Datatype.Distance.UnitType unit = Tekla.Structures.Datatype.Distance.CurrentUnitType;
            Grid grid = new Grid { CoordinateX = "0.00  500.00", CoordinateY = "0.00 600.00", CoordinateZ = "0.00 400.00", LabelX = "1 2", LabelY = "A B" };
            grid.Insert();
            try
            {
                Tekla.Structures.Datatype.Distance.CurrentUnitType = Tekla.Structures.Datatype.Distance.UnitType.Centimeter;
                GridSet set = Assert.Single(GridLineFactory.CreateGrids(new Model(), new Vector3D(0, 0, 0), null));

                // two blanks between two spacings still give two lines an axis; the highest level, 400 cm, is 4 m
                Assert.Equal(4, set.GetLines().Count);
                Assert.Equal(4.0, set.GetEndOffset(), 9);
            }
            finally
            {
                Tekla.Structures.Datatype.Distance.CurrentUnitType = unit;
                grid.Delete();
            }
        }

        [Fact]
        public void LinkedModelPackageWritesMetadataAndManifestThatReadBack()
        {
            string folder;
            using (ExportPackage package = new ExportPackage())
            {
                folder = package.WorkingDirectory;
                File.WriteAllText(Path.Combine(folder, "Model.xml"), "<Model />");
                File.WriteAllText(Path.Combine(folder, "Data.xml"), "<Data />");
                package.ProjectName = "Tower";
                package.ProjectCode = "T-1";
                package.ProjectIdentifier = "/tmp/TeklaModel";
                package.Documents.Add(new SizedElement("Model.xml", 3, 2, 0d, "<box center=\"0 0 0\" size=\"1 1 1\" rotation=\"0\" />") { IsLinked = true });
                package.Documents.Add(new DocumentReference("Data.xml"));
                package.Export(new CADVersion(CadProgram.Tekla, "Tekla Structures", "2021.0", "2021.0", "1.0", null), "2.3.1");

                // the link metadata: the project's key on the root, the plug-in's node with its label, the model linked by reference
                XElement link = XDocument.Load(Path.Combine(folder, "link_metadata.xml")).Root;
                Assert.Equal("T-1", (string)link.Attribute("id"));
                Assert.Equal("2.3.1", (string)link.Element("tekla").Attribute("label"));
                Assert.Equal("\\\\", (string)link.Element("model").Attribute("textContent"));

                // the manifest lists each uploaded file with its hash; the model keeps its counts and its box
                XElement manifest = XDocument.Load(Path.Combine(folder, "manifest_metadata.xml")).Root;
                XElement model = manifest.Element("model");
                Assert.Equal("Model.xml", (string)model.Attribute("name"));
                Assert.Equal("3", (string)model.Attribute("firstCount"));
                Assert.NotNull(model.Element("BoundingBox"));
                Assert.Equal("Data.xml", (string)manifest.Element("data").Attribute("name"));
                Assert.False(string.IsNullOrEmpty((string)model.Attribute("value")));
                Assert.True(File.Exists(Path.Combine(folder, package.ArchiveFileName)));

                // a package never takes over a folder that exists
                Assert.Throws<Exception>(() => new ExportPackage(folder));
            }
            Assert.False(Directory.Exists(folder));
        }

        [Fact]
        public void SheetPackageWritesItsMetadataWithEachPartPlaced()
        {
            using (ExportPackage package = new ExportPackage())
            {
                string folder = package.WorkingDirectory;
                File.WriteAllText(Path.Combine(folder, "1.svg"), "<svg />");
                package.ProjectName = "Tower";
                package.ProjectCode = "T-1";
                GraphicElement part = new GraphicElement("1.svg", "A-101", new BoundingBox2(new Vector2D(0, 0), new Vector2D(0.42, 0.297)),
                    new Vector3D(1, 2, 3), new Vector3D(1, 0, 0), new Vector3D(0, 1, 0), null) { Code = "A", Label = "Plan" };
                package.Documents.Add(part);
                package.Export(new CADVersion(CadProgram.Tekla, "Tekla Structures", "2021.0", "2021.0", "1.0", null), "2.3.1");

                XElement root = XDocument.Load(Path.Combine(folder, "metadata.xml")).Root;
                Assert.Equal("package", root.Name.LocalName);
                XElement sheet = root.Element("drawing");
                Assert.Equal("1.svg", (string)sheet.Attribute("textContent"));
                Assert.Equal("0 0", (string)sheet.Attribute("min"));
                Assert.Equal("0.42 0.297", (string)sheet.Attribute("max"));
                Assert.Equal("1 0 0", (string)sheet.Attribute("axisX"));
                Assert.Equal("0 1 0", (string)sheet.Attribute("axisY"));
                Assert.Equal("A", (string)sheet.Attribute("code"));
                Assert.Equal("Plan", (string)sheet.Attribute("label"));
                Assert.True(File.Exists(package.TempArchivePath));
            }
        }

        [Fact]
        public void ModelObjectsOfTheReportCarryTheCompressedIfcGuid()
        {
            // the 22-character IFC form (2 digits, then 4 per group, base 64 over 0-9A-Za-z_$)
            Assert.Equal("0000000000000000000001", ShortGuid.ToShortString(new Guid("00000000-0000-0000-0000-000000000001")));
            Assert.Equal("3$$$$$$$$$$$$$$$$$$$$$", ShortGuid.ToShortString(new Guid("ffffffff-ffff-ffff-ffff-ffffffffffff")));
            Guid guid = Guid.NewGuid();
            Assert.Equal(guid, ShortGuid.FromShortString(ShortGuid.ToShortString(guid)));
            Assert.Throws<ArgumentException>(() => ShortGuid.FromShortString("3$$$$$$$$$$$$$$$$$$$$!"));
            Assert.Throws<ArgumentException>(() => ShortGuid.FromShortString("0001"));
        }

        [Fact]
        public void ExportStopsWhereItsRulesSay()
        {
            // a model without objects: the pipeline's model step reports that nothing was found
            ExportSession session = new ExportSession();
            Model model = new Model();
            try
            {
                AtoCUploadPlugin plugin = BoxAddUpload.Create(session, model);
                new ModelFileNameResolver(model, plugin, new DrawingExporter(model)).Start();
                PluginWeb_ExportResult last = BoxAddUpload.Confirm(plugin).Last();
                Assert.Equal(ExportStatus.FAILED, last.Status);
                Assert.Equal(MessageCatalog.NoObjectsFound.GetText(), last.Message);

                // without a signed-in session the workflow does not start: confirming the upload exports nothing
                session = new ExportSession();
                plugin = BoxAddUpload.Create(session, model);
                session.SignedIn = false;
                new ModelFileNameResolver(model, plugin, new DrawingExporter(model)).Start();
                Assert.Empty(BoxAddUpload.Confirm(plugin));
            }
            finally
            {
                PluginProvider.SetProvider(null);
            }

            Beam beam = new Beam { Name = "B1", Solid = new Solid { MinimumPoint = new Point(0, 0, 0), MaximumPoint = new Point(6000, 300, 500) } };
            beam.Insert();
            try
            {
                // the web service hands out fewer upload ids than packages: nothing is uploaded, the user is sent to support
                session = new ExportSession();
                session.WebApi.MissingUploadIds = 1;
                FakeBinaryStore store = FakeBinaryStore.Open();
                AtoCUploadPlugin plugin = BoxAddUpload.Create(session, model);
                new ModelFileNameResolver(model, plugin, new DrawingExporter(model)).Start();
                PluginWeb_ExportResult last = BoxAddUpload.Confirm(plugin).Last();
                Assert.Equal(ExportStatus.FAILED, last.Status);
                Assert.Equal(MessageCatalog.ContactSupport.GetText(), last.Message);
                Assert.Empty(store.Commands);

                // the binary store refuses the archive (an error of no known kind): the model's settings never reach the web service
                session = new ExportSession();
                store = FakeBinaryStore.Open();
                store.Reply = "<Response result=\"InvalidInput\" message=\"checksum\" />";
                plugin = BoxAddUpload.Create(session, model);
                new ModelFileNameResolver(model, plugin, new DrawingExporter(model)).Start();
                last = BoxAddUpload.Confirm(plugin).Last();
                Assert.Equal(ExportStatus.CONNECTION_ERROR, last.Status);
                Assert.Equal(MessageCatalog.UnknownError.GetText(), last.Message);
                Assert.Single(store.Commands);
                Assert.Empty(session.WebApi.UpdatedModels);
            }
            finally
            {
                beam.Delete();
                PluginProvider.SetProvider(null);
            }

            // the oriented box that the model step writes is read back (Vector3D.Parse takes what ToString2 wrote)
            Vector3D center = new Vector3D(3, 0.25, -0.15);
            Assert.Equal(center, Vector3D.Parse(center.ToString2("0.####")));
        }
    }
}
