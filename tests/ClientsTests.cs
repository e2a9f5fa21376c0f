using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Calbedex.Plugins.Core.Client.Bim;
using Calbedex.Plugins.Core.Client.Bim.Models;
using Calbedex.Plugins.Core.Client.BinaryStore;
using Calbedex.Plugins.Core.Client.Build;
using Calbedex.Plugins.Core.Client.Shared.Exceptions;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Shared.RPC;
using Xunit;

namespace Garmeza.Tests
{
    /// <summary>A service on localhost that answers each request from a handler and records what it got.</summary>
    internal sealed class FakeService : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Func<string, string, Tuple<int, string>> _answer;
        private readonly Thread _thread;

        public readonly List<Tuple<string, string, WebHeaderCollection>> Requests = new List<Tuple<string, string, WebHeaderCollection>>();

        public FakeService(Func<string, string, Tuple<int, string>> answer)
        {
            _answer = answer;
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://localhost:" + port + "/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        public string Url { get; }

        public static Tuple<int, string> Ok(string body) => Tuple.Create(200, body);

        public static Tuple<int, string> Xml(string value) => Ok("<Response result=\"OK\">" + value + "</Response>");

        public IEnumerable<string> Paths => Requests.Select(r => r.Item1);

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string path = context.Request.Url.AbsolutePath;
                lock (Requests)
                {
                    Requests.Add(Tuple.Create(path, body, new WebHeaderCollection { context.Request.Headers }));
                }
                Tuple<int, string> reply = _answer(path, body);
                byte[] data = Encoding.UTF8.GetBytes(reply.Item2 ?? string.Empty);
                context.Response.StatusCode = reply.Item1;
                context.Response.ContentLength64 = data.Length;
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Stop();
            _listener.Close();
        }
    }

    public class BimClientTests
    {
        [Fact]
        public void BimEntryServiceReadsTheUserSitesWithTheUsersAuthentication()
        {
            using (FakeService service = new FakeService((path, body) => FakeService.Xml(
                "<Value><Item><ID>12</ID><Name>Hospital</Name><Applications><Item>CalbedexFM</Item></Applications><AdminSiteRightsID>7</AdminSiteRightsID></Item></Value>")))
            {
                BimEntryService bim = new BimEntryService("token-1", CadProgram.Tekla, service.Url);

                List<ViewSite> sites = bim.GetUserSites();

                ViewSite site = Assert.Single(sites);
                Assert.Equal(12, site.Id);
                Assert.Equal("Hospital", site.Name);
                Assert.Equal(ApplicationType.CalbedexFm, Assert.Single(site.Applications));
                Assert.Equal(7, site.AdminSiteRightsId);
                Assert.Equal("/GetUserSites", service.Paths.Single());
                XElement command = XElement.Parse(service.Requests[0].Item2);
                Assert.Equal("token-1", (string)command.Element("auth"));
                Assert.Equal("Tekla", (string)command.Element("program"));
            }
        }

        [Fact]
        public void BimEntryServiceTurnsKnownServerErrorsIntoTheirExceptionsWithoutRetrying()
        {
            string reply = "<Response result=\"InvalidInput\" message=\"no such building\" />";
            using (FakeService service = new FakeService((path, body) => FakeService.Ok(reply)))
            {
                BimEntryService bim = new BimEntryService("token", CadProgram.Tekla, service.Url);

                Assert.Throws<InvalidInputException>(() => bim.GetBuildingStatus(5));
                reply = "<Response result=\"Error\" message=\"BuildingModel 12 is not linked to 345\" />";
                Assert.Throws<ChangeDuringUploadException>(() => bim.GetBuildingStatus(5));
                reply = "<Response result=\"Error\" message=\"Another upload already in progress\" />";
                Assert.Throws<UploadInProgressException>(() => bim.GetBuildingStatus(5));

                Assert.Equal(3, service.Requests.Count);
            }
        }

        [Fact]
        public void BimEntryServiceRetriesTwiceWhenTheServiceIsUnreachable()
        {
            int calls = 0;
            using (FakeService service = new FakeService((path, body) => ++calls < 3
                ? Tuple.Create(502, "bad gateway")
                : FakeService.Xml("<Value><Name>B1</Name><Status>Ready</Status><SiteRightsID>3</SiteRightsID></Value>")))
            {
                BimEntryService bim = new BimEntryService("token", CadProgram.Tekla, service.Url);

                BuildingStatus status = bim.GetBuildingStatus(5);

                Assert.Equal(3, calls);
                Assert.Equal("B1", status.Name);
            }
            using (FakeService down = new FakeService((path, body) => Tuple.Create(503, "down")))
            {
                BimEntryService bim = new BimEntryService("token", CadProgram.Tekla, down.Url);

                AggregatedConnectionErrorsException error = Assert.Throws<AggregatedConnectionErrorsException>(() => bim.ValidateUser());
                Assert.Equal(3, error.Exceptions.Count);
            }
        }

        [Fact]
        public void CommitFlowServiceReadsTheBuildingsOfASite()
        {
            using (FakeService service = new FakeService((path, body) => FakeService.Xml(
                "<Value><Item><BuildingID>4</BuildingID><BaseID>40</BaseID><Name>North wing</Name></Item><Item><BuildingID>5</BuildingID><BaseID>50</BaseID><Name>South wing</Name></Item></Value>")))
            {
                BimCommitFlowService bim = new BimCommitFlowService("token", CadProgram.Tekla, service.Url);

                List<ViewBuilding> buildings = bim.GetSiteBuildings(12);

                Assert.Equal(new[] { "North wing", "South wing" }, buildings.Select(b => b.Name));
                Assert.Equal(new[] { 4, 5 }, buildings.Select(b => b.BuildingId));
                Assert.Equal(new[] { 40, 50 }, buildings.Select(b => b.BaseId));
                XElement command = XElement.Parse(service.Requests.Single().Item2);
                Assert.Equal("12", (string)command.Element("siteId"));
            }
        }
        [Fact]
        public void CommitFlowServiceAllocatesTheModelsAndSortsTheConflicts()
        {
            using (FakeService service = new FakeService((path, body) => FakeService.Xml(
                "<Value><SuccessfulAllocations><Item><ModelId>31</ModelId><ExternalId>m-1</ExternalId></Item></SuccessfulAllocations>"
                + "<ResolvableConflicts><Item><ConflictingModelId>32</ConflictingModelId><ExternalId>m-2</ExternalId></Item></ResolvableConflicts>"
                + "<UnresolvableConflicts /></Value>")))
            {
                BimCommitFlowService bim = new BimCommitFlowService("token", CadProgram.Tekla, service.Url);

                ModelAllocationResult result = bim.AllocateModelsForBuildingModel(CadProgram.Tekla, new List<string> { "m-1", "m-2" }, "file-7", 40, false);

                Assert.Equal(31, Assert.Single(result.SuccessfulAllocations).ModelId);
                AllocationConflict conflict = Assert.Single(result.ResolvableConflicts);
                Assert.Equal(32, conflict.ConflictingModelId);
                Assert.Equal("m-2", conflict.ExternalId);
                Assert.Empty(result.UnresolvableConflicts);
                XElement command = XElement.Parse(service.Requests.Single().Item2);
                Assert.Equal("/BuildingModelAllocateModels2", service.Paths.Single());
                Assert.Equal(new[] { "m-1", "m-2" }, command.Element("externalIds").Elements().Select(e => e.Value));
                Assert.Equal("40", (string)command.Element("baseBuildingId"));
            }
        }
    }

    public class BinaryStoreTests
    {
        [Fact]
        public void BinaryStoreSendsTheFileToItsSlotAndReportsInvalidInput()
        {
            bool reject = false;
            using (FakeService service = new FakeService((path, body) => reject
                ? FakeService.Ok("<Response result=\"InvalidInput\" message=\"checksum\" />")
                : FakeService.Xml(string.Empty)))
            {
                BinaryStoreService store = new BinaryStoreService(service.Url);

                store.UploadPart(new byte[] { 1, 2, 3 }, "model.ifc", "slot-9", 6, 9, "abc");

                Assert.Equal("/UploadPart2", service.Paths.Single());
                XElement command = XElement.Parse(service.Requests[0].Item2);
                Assert.Equal(new byte[] { 1, 2, 3 }, Convert.FromBase64String((string)command.Element("fileData")));
                Assert.Equal("slot-9", (string)command.Element("slotGuid"));
                Assert.Equal("6", (string)command.Element("offset"));
                Assert.Equal("9", (string)command.Element("totalsize"));

                reject = true;
                Assert.Throws<InvalidInputException>(() => store.Upload(new byte[] { 4 }, "model.ifc", "slot-9", "abc"));
            }
        }

    }

    public class BuildClientTests
    {
        [Fact]
        public void BuildServiceReadsTheProjectsOfTheUser()
        {
            using (FakeService service = new FakeService((path, body) => FakeService.Ok(
                "{\"AccessibleProjects\":[{\"Id\":41,\"Name\":\"Bridge\",\"IsStared\":true,\"SiteRightID\":8,\"SiteID\":2,\"Modules\":[2],\"HasBoxFolders\":true}]}")))
            {
                BuildService build = new BuildService(service.Url, "token-2", CadProgram.Tekla, new RPC_ID(41));

                List<Calbedex.Plugins.Core.Client.Build.Interfaces.IProject> projects = build.GetAllProjects();

                var project = Assert.Single(projects);
                Assert.Equal(41L, project.Id.ToLong());
                Assert.Equal("Bridge", project.Name);
                Assert.True(project.IsStarred);
                Assert.Equal(8, project.SiteRightId);
                Assert.True(project.HasFolderAccess);
                Assert.Equal("/GetAllProjects", service.Paths.Single());
                Assert.Equal("token-2", service.Requests[0].Item3["Authorization"]);
            }
        }

        [Fact]
        public void BuildServiceSortsTheUploadMetadataByTheFilesItIsRequiredFor()
        {
            string text = "\"MetadataType\":1";
            using (FakeService service = new FakeService((path, body) => FakeService.Ok(
                "{\"StatusRequired\":true,\"DrawingMetadata\":[{\"ID\":1,\"Name\":\"Title\"," + text + "},{\"ID\":2,\"Name\":\"Revision\"," + text + "}],"
                + "\"ModelMetadata\":[{\"ID\":2,\"Name\":\"Revision\"," + text + "},{\"ID\":3,\"Name\":\"Phase\"," + text + "}],\"Files\":[]}")))
            {
                BuildService build = new BuildService(service.Url, "token", CadProgram.Tekla, new RPC_ID(9));
                var files = new List<Calbedex.Plugins.Core.Client.Build.Models.BoxFileIdMapping>
                {
                    new Calbedex.Plugins.Core.Client.Build.Models.BoxFileIdMapping { Name = "A-101", ExternalId = "d1", IsDrawing = true }
                };

                var data = build.GetUploadData(6, files);

                Assert.True(data.StatusRequired);
                var byName = data.MetadataDefinitions.ToDictionary(d => d.GetPropertyName(), d => d.GetRequiredForAssetTypes());
                Assert.Equal(new[] { "Title", "Phase", "Revision" }, data.MetadataDefinitions.Select(d => d.GetPropertyName()));
                Assert.Equal(new List<FileAssetType> { FileAssetType.DynamicBox, FileAssetType.CalbedexModelDrawing }, byName["Title"]);
                Assert.Equal(new List<FileAssetType> { FileAssetType.Model3D, FileAssetType.PointCloudModel }, byName["Phase"]);
                Assert.Equal(4, byName["Revision"].Count);
                Newtonsoft.Json.Linq.JObject request = Newtonsoft.Json.Linq.JObject.Parse(service.Requests.Single().Item2);
                Assert.Equal(9L, (long)request["ProjectID"]);
                Assert.Equal(6, (int)request["BuildingBaseID"]);
                Assert.Equal("d1", (string)request["UploadDataRequestFiles"][0]["ExternalID"]);
            }
        }

        [Fact]
        public void BuildServiceRefusesAnIdThatDoesNotFitTheOldIntIds()
        {
            using (FakeService service = new FakeService((path, body) => FakeService.Ok(
                "{\"AccessibleProjects\":[{\"Id\":1,\"Name\":\"Big\",\"SiteRightID\":3000000000}]}")))
            {
                BuildService build = new BuildService(service.Url, "token", CadProgram.Tekla, new RPC_ID(1));

                Assert.Throws<OverflowException>(() => build.GetAllProjects());
            }
        }

        [Fact]
        public void BuildServiceRetriesGatewayErrorsButNotClientErrors()
        {
            int calls = 0;
            using (FakeService service = new FakeService((path, body) => ++calls == 1
                ? Tuple.Create(503, "busy")
                : FakeService.Ok("{\"UseNewFlow\":true}")))
            {
                BuildService build = new BuildService(service.Url, "token", CadProgram.Tekla, new RPC_ID(1));

                Assert.True(build.GetUseNewUploadFlow(new RPC_ID(1)));
                Assert.Equal(2, calls);
            }
            using (FakeService service = new FakeService((path, body) => Tuple.Create(403, "forbidden")))
            {
                BuildService build = new BuildService(service.Url, "token", CadProgram.Tekla, new RPC_ID(1));

                Assert.Throws<PluginsBoxApi.Entities.PluginsBoxApiException>(() => build.SetLatestProject(new RPC_ID(1)));
                Assert.Single(service.Requests);
            }
        }

        [Fact]
        public void BuildServiceCommitsAnUploadWithOneRetryOnly()
        {
            using (FakeService service = new FakeService((path, body) => Tuple.Create(502, "bad gateway")))
            {
                BuildService build = new BuildService(service.Url, "token", CadProgram.Tekla, new RPC_ID(1));

                Assert.Throws<AggregatedConnectionErrorsException>(() =>
                    build.CommitUpload(new RPC_ID(1), new Calbedex.Plugins.Core.Client.Build.Models.CommitUploadModel(), null, 3));
                Assert.Equal(2, service.Requests.Count);
                Assert.All(service.Paths, p => Assert.Equal("/CommitUpload", p));
            }
        }

        [Fact]
        public void PririLorServiceReadsTheProjectsAndStopsOnMultifactorAuthentication()
        {
            string reply = "<Response result=\"OK\"><Value><Item><ProjectName>Depot</ProjectName><ProjectID>77</ProjectID><SiteRightID>4</SiteRightID><IsFavorited>true</IsFavorited><BoxLevel>Standard</BoxLevel></Item></Value></Response>";
            using (FakeService service = new FakeService((path, body) => FakeService.Ok(reply)))
            {
                PririLorService box = new PririLorService("token-3", new RPC_ID(77), service.Url, CadProgram.Tekla);

                var project = Assert.Single(box.GetAllProjects());

                Assert.Equal("Depot", project.Name);
                Assert.Equal(77L, project.Id.ToLong());
                Assert.Equal(4, project.SiteRightId);
                Assert.True(project.IsStarred);
                XElement command = XElement.Parse(service.Requests.Single().Item2);
                Assert.Equal("token-3", (string)command.Element("auth"));
                Assert.Equal("77", (string)command.Element("projectID"));

                reply = "<Response result=\"Error\" message=\"MfaRequired\" />";
                Assert.Throws<MultifactorAuthenticationRequiredException>(() => box.GetAllProjects());
            }
        }
    }
}
