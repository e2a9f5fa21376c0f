using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Comments;
using Calbedex.Plugins.Core.Comments.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using Calbedex.Plugins.Tekla.Upload;
using Xunit;

namespace Garmeza.Tests
{
    public class CommentCommandTests
    {
        // TeklaPlugin (the program's comments host) holds a WPF page and does not load under Mono: a bare host stands in.
        internal sealed class BareCommentsHost : CommentsPluginBase
        {
            protected override IWebViewHost2 CreateRouteTable(ref List<ServiceCommands> commands) => null;
            protected override ICommentTarget CreateCommentService() => null;
            protected override void OnCloseConfirmed() { }
            protected override void OnSessionClosing() { }
        }

        internal sealed class RecordingTarget : ICommentTarget
        {
            public bool Creatable;
            public int CreateChecks;
            public string File;
            public BoxCommentLocationModel Selected;
            public readonly BoxCommentLocationModel Location = new BoxCommentLocationModel { Guid = "location" };

            public void SelectFile(string fileId) => File = fileId;
            public void SelectModel(BoxCommentLocationModel model) => Selected = model;
            public BoxCommentLocationModel GetModel() => Location;
            public string GetScreenShot() => null;
            public bool CanCreate()
            {
                CreateChecks++;
                return Creatable;
            }
        }

        [Fact]
        public void PageCommandsReachTheCommentTargetAndAddNothingWhenItCannotCreate()
        {
            RecordingTarget target = new RecordingTarget();
            CommentServiceCommands commands = new CommentServiceCommands(target, new BareCommentsHost());
            BoxCommentLocationModel location = new BoxCommentLocationModel();

            commands.BoxCommentAdd();
            commands.SelectFile("drawing-7");
            commands.SelectModel(location);

            Assert.Equal(1, target.CreateChecks);
            Assert.Equal("drawing-7", target.File);
            Assert.Same(location, target.Selected);
            Assert.Same(target.Location, commands.GetModel());
            Assert.Equal("commentsCad", commands.CommandsNamespace);
        }
    }

    public class PageMessageTests
    {
        private sealed class EmptyForNull : IStringConverter<object>
        {
            public string ConvertToText(object value) => string.Empty;
            public object ConvertNullToEmpty(object value) => value ?? string.Empty;
        }

        // What the web page posts ("id@Method@{key, value}") goes to the command class registered under its key,
        // and what the command returns is sent back with the request's id.
        private static List<string> Post(ServiceCommands commands, params string[] messages)
        {
            ConcurrentDictionary<string, CallDispatcher<ServiceCommands, object>> registered = new ConcurrentDictionary<string, CallDispatcher<ServiceCommands, object>>();
            registered[commands.CommandsNamespace] = new CallDispatcher<ServiceCommands, object>(commands, new EmptyForNull());
            BlockingCollection<string> queue = new BlockingCollection<string>();
            List<string> sent = new List<string>();
            CountdownEvent answered = new CountdownEvent(messages.Length);
            using (CancellationTokenSource stop = new CancellationTokenSource())
            {
                MessageProcessor processor = new MessageProcessor(stop.Token, registered, queue, script =>
                {
                    lock (sent)
                    {
                        sent.Add(script);
                    }
                    answered.Signal();
                }, (text, error) => { });
                Thread thread = new Thread(processor.ProcessQueue) { IsBackground = true };
                thread.Start();
                foreach (string message in messages)
                {
                    queue.Add(message);
                }
                Assert.True(answered.Wait(5000));
                stop.Cancel();
            }
            return sent;
        }

        [Fact]
        public void PageCallsReachTheRegisteredCommandsAndTheirResultsComeBack()
        {
            CommentCommandTests.RecordingTarget target = new CommentCommandTests.RecordingTarget();
            CommentServiceCommands commands = new CommentServiceCommands(target, new CommentCommandTests.BareCommentsHost());

            List<string> sent = Post(commands,
                "r1@SelectFile@{\"key\":\"commentsCad\",\"value\":{\"drawingId\":\"d-7\"}}",
                "r2@GetModel@{\"key\":\"commentsCad\",\"value\":{}}",
                "r3@GetModel@{\"key\":\"clash\",\"value\":{}}");

            Assert.Equal("d-7", target.File);
            string model = Assert.Single(sent, text => text.Contains("r2"));
            Assert.Contains("\"Guid\":\"location\"", model);
            Assert.Contains(sent, text => text.Contains("r1"));
            string unknown = Assert.Single(sent, text => text.Contains("r3"));
            Assert.Contains("clash", unknown);
        }
    }

    public class FolderUploadTests
    {
        private sealed class FakeStore : IProjectStore
        {
            public SubmitState State;
            public Exception Failure;
            public List<long> Submitted;

            public List<Document> GetDocuments() => new List<Document>();
            public void SetPageSize(int pageSize) { }
            public bool Matches(SelectionCriteria criteria) => true;
            public SubmitState Submit(List<long> ids)
            {
                Submitted = ids;
                if (Failure != null)
                {
                    throw Failure;
                }
                return State;
            }
            public List<ExportRecord> GetExportRecords(string path) => new List<ExportRecord>();
            public ExportRecord GetExportRecord(string id) => null;
        }

        [Fact]
        public void ProcessingOfUploadedFilesReportsTheServiceOutcome()
        {
            FakeStore store = new FakeStore();
            FolderUploader uploader = new FolderUploader(store, 2, 3);
            List<long> ids = new List<long> { 11, 12 };

            store.State = SubmitState.SUCCESS_ALL_VERSIONS;
            Assert.Equal(JobOutcome.Success, uploader.ProcessIds(ids));
            Assert.Same(ids, store.Submitted);
            store.State = SubmitState.FAILED_SOME_VERSIONS;
            Assert.Equal(JobOutcome.Incomplete, uploader.ProcessIds(ids));
            store.State = SubmitState.SUCCESS_HAS_NOT_STARTED;
            Assert.Equal(JobOutcome.Incomplete, uploader.ProcessIds(ids));
            store.State = SubmitState.pf_22146_unknown_error;
            Assert.Equal(JobOutcome.Failed, uploader.ProcessIds(ids));
            store.Failure = new WebException("lost");
            Assert.IsType<WebException>(Assert.Throws<IdListFormatter>(() => uploader.ProcessIds(ids)).InnerException);
        }
    }

    public class UploadPropertyTests
    {
        // UploadWindowPlugin (-boxadd) holds a WPF window and does not load under Mono: its base stands in.
        private sealed class BareUploadPlugin : UploadPluginBase
        {
            public BareUploadPlugin() : base(new App.TeklaModelDataProvider(new Tekla.Structures.Model.Model())) { }
            protected override IWebViewHost2 CreateClientTarget() => null;
            protected override void OnCloseConfirmed() { }
            protected override void OnSessionClosing() { }
        }

        [Fact]
        public void SubDisciplineOfTheUploadGoesToEveryFileThatCarriesIt()
        {
            BareUploadPlugin plugin = new BareUploadPlugin();
            plugin.SetUploadContext(new DefaultFactory());
            FilePropertyHandler handler = new DefaultPipeline(false).Files().OfType<DisciplinePropertyProvider>().Single();
            PluginWeb_File drawing = new PluginWeb_File { NativeFileGuid = "d1" };
            drawing.Properties.Add(handler.GetEmptyPropertyObject());
            PluginWeb_File other = new PluginWeb_File { NativeFileGuid = "d2" };
            PluginWeb_DisciplineSelection selection = plugin.GetUploadState2().UploadSettings.GetExportDiscipline();
            selection.ConstantSubDiscipline = true;
            selection.ConstantValueSubDiscipline = "Structural";

            handler.ProcessFiles(plugin, new List<PluginWeb_File> { drawing, other });

            Assert.Equal("Structural", handler.GetFileValue(drawing));
            Assert.Null(handler.GetFileValue(other));
            Assert.Empty(other.Properties);
        }
    }

    public class PropertyDefinitionTests
    {
        [Fact]
        public void PropertyRowsReadTheirTeklaDataType()
        {
            Assert.Equal(DataType.String, new UploadRecord2("NAME", "TEXT").Type);
            Assert.Equal(DataType.Double, new UploadRecord2("WEIGHT", "float").Type);
            Assert.Equal(DataType.Integer, new UploadRecord2("COUNT", "integer").Type);
            Assert.Equal(DataType.None, new UploadRecord2("DATE", "date").Type);
        }
    }

    // One request to a local HttpListener under http://localhost:<port>/api/: what came in, and the given answer.
    internal sealed class OneShotService
    {
        public string Address;
        public string Method;
        public string Path;
        public string Body;

        public T Call<T>(HttpStatusCode status, string contentType, string answer, Func<string, T> call)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Address = "http://localhost:" + port + "/api";
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add(Address + "/");
                listener.Start();
                Task server = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    Method = context.Request.HttpMethod;
                    Path = context.Request.Url.AbsolutePath;
                    using (StreamReader reader = new StreamReader(context.Request.InputStream))
                    {
                        Body = reader.ReadToEnd();
                    }
                    byte[] bytes = Encoding.UTF8.GetBytes(answer);
                    context.Response.StatusCode = (int)status;
                    context.Response.ContentType = contentType;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                });
                try
                {
                    return call(Address);
                }
                finally
                {
                    server.Wait(5000);
                }
            }
        }
    }

    public class ErrorReportClientTests
    {
        // The client takes an HttpClient; the test project does not reference System.Net.Http, so the client is made by reflection.
        private static ApiClient CreateClient(string baseUrl)
        {
            object http = Activator.CreateInstance(Type.GetType("System.Net.Http.HttpClient, System.Net.Http, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", true));
            return (ApiClient)Activator.CreateInstance(typeof(ApiClient), baseUrl, http);
        }

        [Fact]
        public void ProcessRequestPostsTheReportAndReadsTheStoredOne()
        {
            OneShotService service = new OneShotService();

            ErrorReport stored = service.Call(HttpStatusCode.OK, "application/json", "{\"clientType\":\"Tekla\",\"reason\":\"stored\"}",
                address => CreateClient(address).ProcessRequest(new ErrorReport { ClientType = "Tekla", Reason = "crash" }));

            Assert.Equal("POST", service.Method);
            Assert.Equal("/api/ErrorReport", service.Path);
            Assert.Contains("\"reason\":\"crash\"", service.Body);
            Assert.Equal("stored", stored.Reason);
        }

        [Fact]
        public void ProcessRequestFailsOnAnUnexpectedStatus()
        {
            OneShotService service = new OneShotService();

            ApiException error = Assert.Throws<ApiException>(() => service.Call(HttpStatusCode.InternalServerError, "application/json", "boom",
                address => CreateClient(address + "/").ProcessRequest(new ErrorReport { ClientType = "Tekla" })));

            Assert.Equal(500, error.GetStatusCode());
            Assert.Equal("boom", error.GetResponseBody());
        }
    }

    public class SiteLimitTests
    {
        [Fact]
        public void UploadReadsTheSiteLimitsFromTheBuildingService()
        {
            OneShotService service = new OneShotService();

            ViewSettings limits = service.Call(HttpStatusCode.OK, "text/xml",
                "<Response status=\"OK\" statusMessage=\"\"><Value MaxBuildingPolygons=\"10\" UsedBuildingPolygons=\"3\" MaxDrawings=\"50\" UsedDrawings=\"7\" HasElements=\"true\" Surroundings=\"false\" Rooms=\"true\" Gridlines=\"false\" LevelsAllowed=\"true\" /></Response>",
                address => new ViewDataService("token", CadProgram.Tekla, address).GetProjectSummary(5, 9));

            Assert.Equal("/api/SiteRestrictionsGet", service.Path);
            Assert.Contains("buildingId=\"5\"", service.Body);
            Assert.Equal(10, limits.GetColumns());
            Assert.Equal(3, limits.GetRows());
            Assert.Equal(50, limits.GetOffset());
            Assert.Equal(7, limits.GetScale());
            Assert.True(limits.GetShowGrid());
            Assert.True(limits.GetAnimate());
        }

        [Fact]
        public void KnownServiceErrorsBecomeTheirExceptions()
        {
            TimedCadProgram client = new TimedCadProgram("token", BuildingApiClient.CadProgramEnum.Tekla, "https://localhost/api", TimeSpan.FromMinutes(1));

            Assert.Throws<AuthenticationException>(() => client.HandleStatus("ModelNotShared", "m", null, "d", null, null));
            Assert.Throws<PreconditionException>(() => client.HandleStatus("InvalidInput", "m", null, "d", null, null));
            Assert.Throws<ExportException2>(() => client.HandleStatus("ServiceFailure", "m", null, "d", null, null));
            Assert.False(client.HandleStatus("Busy", "m", null, "d", null, null));
        }
    }

    public class DtoGValidatorTests
    {
        [Fact]
        public void PluginDataNeedsGuidAndNameWithoutControlCharacters()
        {
            PluginDataValidator validator = new PluginDataValidator();

            Assert.True(validator.Validate(new Layer { Guid = "g1", Name = "Level 1" }).IsValid);
            Assert.Equal("GUID ERROR! Level 1", Assert.Single(validator.Validate(new Layer { Guid = "", Name = "Level 1" }).Errors).ErrorMessage);
            Assert.False(validator.Validate(new Layer { Guid = "g1", Name = "" }).IsValid);
            Assert.False(validator.Validate(new Layer { Guid = "g1", Name = "Level\u00071" }).IsValid);
        }

        private static ObjectCopy HiddenLevel(string key, string name, double elevation)
        {
            PluginData2 data = new PluginData2 { Guid = key, Name = name };
            data.SetScale(elevation);
            ObjectCopy level = new ObjectCopy(data);
            level.SetTitle(key);
            level.SetIsHidden(true);
            return level;
        }

        private static DrawingStyle Level(string key, string name, double elevation)
        {
            DrawingStyle style = new DrawingStyle { Name = name };
            style.SetDescription(key);
            style.SetScale(elevation);
            return style;
        }

        [Fact]
        public void ALevelCreatedOnUploadTakesNoNameOrElevationOfTheBuilding()
        {
            List<DrawingStyle> building = new List<DrawingStyle> { Level("b1", "Level 1", 0), Level("b2", "Level 2", 3000) };
            LevelMapper.RegisterLevels(new List<DrawingStyle> { Level("same", "Level 2", 3000), Level("name", "Level 2", 4500), Level("height", "Roof", 3000.1), Level("new", "Roof", 9000) });
            ItemValidationRules rules = new ItemValidationRules(building);

            Assert.True(rules.Validate(HiddenLevel("same", "Level 2", 3000)).IsValid);
            Assert.False(rules.Validate(HiddenLevel("name", "Level 2", 4500)).IsValid);
            Assert.False(rules.Validate(HiddenLevel("height", "Roof", 3000.1)).IsValid);
            Assert.True(rules.Validate(HiddenLevel("new", "Roof", 9000)).IsValid);
        }
    }

    public class UploadQuotaTrackerTests
    {
        private static ViewSettings Limits(int used)
        {
            ViewSettings limits = new ViewSettings();
            limits.SetColumns(100);
            limits.SetRows(used);
            return limits;
        }

        [Fact]
        public void AFreedAmountCountsOnceHoweverOftenTheQuotaIsChecked()
        {
            // 50 of 100 used at the start; the site then frees 30 and stays at 20
            AtoCWebApi service = new AtoCWebApi();
            service.Summaries.Enqueue(Limits(50));
            service.Summaries.Enqueue(Limits(20));
            UploadQuotaTracker tracker = new UploadQuotaTracker(service, 7);

            Assert.Null(tracker.CheckQuota(40, 1));
            Assert.Null(tracker.CheckQuota(40, 2));
            Assert.Equal(ExportStatus.FAILED, tracker.CheckQuota(40, 3).Status);
        }
    }

    public class PlanarMeshTests
    {
        [Fact]
        public void ANearlyCollapsedTriangleIsDroppedFromTheMesh()
        {
            // A square whose top edge has a point a hair above it: the triangle along that edge has almost no area.
            PlanarMesh mesh = PlanarMesh.FromPointGroups(new List<List<Vector2D>> { new List<Vector2D> { new Vector2D(0, 0), new Vector2D(100, 0), new Vector2D(100, 100), new Vector2D(50, 100.001), new Vector2D(0, 100) } });

            Assert.Equal(new[] { 3, 0, 1, 3, 1, 2 }, mesh.VertexIds);
            Assert.Equal(4, mesh.Points.Count);
            Assert.Equal(new[] { 3, 0, 1, 2 }, Assert.Single(mesh.GetCycles()));
        }
    }

    public class FileReferenceXmlTests
    {
        [Fact]
        public void LinkedDocumentIsWrittenUnderItsOwnElementName()
        {
            DocumentReference data = new DocumentReference("Data.xml") { IsLinked = true };

            XElement link = data.ToLinkXml(new Vector3D(0, 0, 0));

            Assert.Equal("data", link.Name.LocalName);
            Assert.Equal("Data.xml", (string)link.Attribute("name"));
            Assert.Equal("CloudTransferModelRootElement", new NamedFileReference("a.xml").ToXmlWithSource("hash").Name.LocalName);
        }
    }

    public class GeoPlacementXmlTests
    {
        [Fact]
        public void PlacementIsReadBackFromItsOwnXmlWithItsPointsAxesAndNote()
        {
            GeoLayer.GeoPlacement placement = new GeoLayer.GeoPlacement
            {
                Identifier = "p1", Description = "Level 1", Note = "north wing",
                Start = new Vector2D(1, 2), End = new Vector2D(3, 4),
                Origin = new Vector3D(5, 6, 7), AxisU = new Vector3D(1, 0, 0), AxisV = new Vector3D(0, 1, 0)
            };

            GeoLayer.GeoPlacement read = GeoLayer.GeoPlacement.FromXml(placement.ToXml(new Vector3D(0, 0, 0)), new Vector3D(0, 0, 0));

            Assert.Equal("north wing", read.Note);
            Assert.Equal(new[] { 1.0, 2, 3, 4 }, new[] { read.Start.X, read.Start.Y, read.End.X, read.End.Y });
            Assert.Equal(new[] { 1.0, 0, 0, 1 }, new[] { read.AxisU.X, read.AxisU.Y, read.AxisV.X, read.AxisV.Y });
        }
    }
}
