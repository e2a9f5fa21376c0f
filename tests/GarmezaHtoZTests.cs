using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Commands;
using TalbeZa.Core.SharedCommands;
using Xunit;

namespace Garmeza.Tests
{
    /// <summary> A one-shot XML service on localhost: answers each request with the given reply and keeps what it was asked. </summary>
    internal sealed class LocalXmlService : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread worker;
        public readonly List<string> Paths = new List<string>();
        public readonly List<string> Bodies = new List<string>();
        public string Address { get; }

        public LocalXmlService(Func<string, string> reply)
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
                    lock (Paths) { Paths.Add(context.Request.Url.AbsolutePath); Bodies.Add(body); }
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
    internal sealed class WindowlessUploadPlugin : UploadPluginBase
    {
        public WindowlessUploadPlugin(IPluginDataProvider provider) : base(provider) { }
        protected override IWebViewHost2 CreateClientTarget() => null;
        protected override void OnCloseConfirmed() { }
        protected override void OnSessionClosing() { }
    }

    public class EnvironmentTests
    {
        [Fact]
        public void LoginResolvesTheServiceOfTheNamedEnvironmentAndFallsBackToProduction()
        {
            string production = new EnvironmentConfig(Calbedex.Plugins.Core.RPC.Environment.Prod).GetApiHost();

            Assert.Equal(new EnvironmentConfig(Calbedex.Plugins.Core.RPC.Environment.Dev).GetApiHost(), ActiveSourceRelay.ResolveKey("dev"));
            Assert.Equal(production, ActiveSourceRelay.ResolveKey(""));
            Assert.Equal(production, ActiveSourceRelay.ResolveKey("no such place"));
        }
    }

    public class SharedCommandTests
    {
        [Fact]
        public void SharedCommandsPassThePageHeightAndTheLoginStateToThePlugin()
        {
            List<ServiceCommands> commands = new List<ServiceCommands>();
            new WindowlessUploadPlugin(new App.TeklaModelDataProvider(new Tekla.Structures.Model.Model())).CollectServices(ref commands);
            WebViewSharedCommands shared = Assert.IsType<WebViewSharedCommands>(commands[0]);
            Assert.Equal("webviewshared", shared.CommandsNamespace);
            double height = 0;
            ((ValueNotifier)shared.WebViewSharedCommandsBehaviour).ZoomChanged = value => height = value;

            shared.WebViewWindowDialogHeightUpdated(480);

            Assert.Equal(480, height);
            Assert.Equal(PluginProvider.GetIsLoggedIn(), shared.IsLoggedIn());
        }

        [Fact]
        public void MessageBoxCommandsNeedTheBoxAndReportTheClickedButton()
        {
            MessageBoxCommands commands = new MessageBoxCommands();
            Assert.Throws<Exception>(() => commands.GetMessageBoxInfo());
            int clicked = -1;
            commands.MessageBoxInfo = new MessageBoxCommands.MessageBoxComponentInfo { MessageBoxHeaderText = "Title" };
            commands.OnMessageBoxButtonClickAction = id => clicked = id;

            commands.OnMessageBoxButtonClick(2);

            Assert.Equal("Title", commands.GetMessageBoxInfo().MessageBoxHeaderText);
            Assert.Equal(2, clicked);
        }

        [Fact]
        public void ProjectSelectorListsAndSelectsProjects()
        {
            WebViewProject tower = new WebViewProject { ID = 7, Name = "Tower" };
            WebViewProject selected = null;
            ProjectSelectorCommands commands = new ProjectSelectorCommands
            {
                GetProjectsAction = () => new List<WebViewProject> { tower },
                SelectProjectAction = project => selected = project
            };

            commands.SelectProject(Assert.Single(commands.GetProjects()));

            Assert.Same(tower, selected);
        }
    }

    public class UploadCommandTests
    {
        [Fact]
        public void UploadCommandsListTheValuesOfTheOpenModel()
        {
            Tekla.Structures.Model.Model model = new Tekla.Structures.Model.Model();
            App.TeklaModelDataProvider provider = new App.TeklaModelDataProvider(model);
            UploadServiceCommands commands = new UploadServiceCommands(new WindowlessUploadPlugin(provider));

            Assert.Equal("UploadService", commands.CommandsNamespace);
            Assert.Equal(provider.GetKeys(), commands.GetDisciplinesList());
            Assert.Contains("ModelName", commands.GetDisciplinesList());
        }
    }

    public class BuildingServiceTests
    {
        [Fact]
        public void BuildingServiceAsksForTheModelAndMapsItToADocument()
        {
            using (LocalXmlService service = new LocalXmlService(path =>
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
    }
}
