using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Threading;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using Newtonsoft.Json;
using Xunit;

namespace Garmeza.Tests
{
    // The jobs of 002_Tekla2022/src folders 0-9 and A-R.
    public class Tekla2022AtoRTests
    {
        public sealed class Marker : SerializableModel
        {
            public string Name;
            public int Count;
        }

        private sealed class Note
        {
            public string Title { get; set; }
            public int Count { get; set; }
        }

        private static BoxDropdownPropertyHandler StatusHandler()
        {
            Row statuses = new Row();
            statuses.SetKeyValues(new List<KeyValueStringString> { new KeyValueStringString("1", "Draft"), new KeyValueStringString("2", "Issued") });
            return new BoxDropdownPropertyHandler(statuses);
        }

        [Fact]
        public void BoxStatusHandlerSelectsTheStatusByKeyAndRefusesAnUnknownOne()
        {
            BoxDropdownPropertyHandler handler = StatusHandler();
            PluginWeb_File file = new PluginWeb_File { NativeCadName = "A.dwg" };
            handler.ApplyToAll(null, new List<PluginWeb_File> { file });
            string message = null;

            Assert.True(handler.ProcessFileProperty(null, file, "2", ref message));
            Assert.Equal("Issued", BoxDropdownPropertyHandler.GetStatusDisplayValue(file));
            Assert.Equal("Issued", file.GetPropertyIfExists((LongId)(-988L)).TextValue);
            Assert.False(handler.ProcessFileProperty(null, file, "9", ref message));
            Assert.Equal(string.Format(StringPool.GetString(744370699), "9"), message);
            Assert.Equal("2", BoxDropdownPropertyHandler.GetStatusKey(file));
        }

        [Fact]
        public void BoxStatusHandlerCopiesEachFilesBoxStatusAndSkipsFilesWithoutOne()
        {
            BoxDropdownPropertyHandler handler = StatusHandler();
            List<BoxPropertyDropdownEntry> entries = new List<BoxPropertyDropdownEntry> { new BoxPropertyDropdownEntry { Key = "1", DisplayValue = "Draft" } };
            PluginWeb_File boxed = new PluginWeb_File { BoxData = new PluginWeb_BoxData { SelectedStatusId = (LongId)1L, StatusDropdown = new BoxPropertyDropdown { Entries = entries } } };
            PluginWeb_File plain = new PluginWeb_File();
            List<PluginWeb_File> files = new List<PluginWeb_File> { boxed, plain };
            handler.ApplyToAll(null, files);

            handler.ProcessFiles(null, files);

            Assert.Equal("Draft", BoxDropdownPropertyHandler.GetStatusDisplayValue(boxed));
            Assert.Null(BoxDropdownPropertyHandler.GetStatusKey(plain));
        }

        [Fact]
        public void StringDefaultResolverWritesNullTextsAsEmptyInCamelCase()
        {
            JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new StringDefaultContractResolver() };

            Assert.Equal("{\"title\":\"\",\"count\":2}", JsonConvert.SerializeObject(new Note { Count = 2 }, settings));
        }

        [Fact]
        public void XmlSerializationHelperWritesWithoutDeclarationAndReadsBack()
        {
            string xml = XmlSerializationHelper<Marker>.Serialize(new Marker { Name = "Level 1", Count = 3 });

            Assert.StartsWith("<Marker>", xml);
            Marker read = XmlSerializationHelper<Marker>.Deserialize(xml);
            Assert.Equal("Level 1", read.Name);
            Assert.Equal(3, read.Count);
            Assert.Null(XmlSerializationHelper<Marker>.Serialize(null));
        }

        [Fact]
        public void MessageQueueAnswersAnUnknownCommandSetWithAValueResultPair()
        {
            using (CancellationTokenSource stop = new CancellationTokenSource())
            using (BlockingCollection<string> queue = new BlockingCollection<string>())
            {
                string sent = null;
                ManualResetEventSlim answered = new ManualResetEventSlim();
                MessageProcessor processor = new MessageProcessor(stop.Token, new ConcurrentDictionary<string, CallDispatcher<ServiceCommands, object>>(), queue,
                    message => { sent = message; answered.Set(); }, (text, error) => { });
                Thread worker = new Thread(processor.ProcessQueue);
                worker.Start();

                queue.Add("7@x@{\"key\":\"NoSuchCommands\"}");
                bool done = answered.Wait(5000);
                stop.Cancel();
                worker.Join(5000);

                Assert.True(done);
                Assert.Contains("{\"Value\":\"" + ResourceStrings.LookupString(-337270470) + "NoSuchCommands" + ResourceStrings.LookupString(-337373106) + "\",\"Result\":1}", sent);
            }
        }

        [Fact]
        public async Task ErrorReportClientRaisesTheServiceFailureWithStatusAndShortenedBody()
        {
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string root = "http://localhost:" + port + "/";
            string body = new string('a', 512) + "TAIL";
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add(root);
                listener.Start();
                Task server = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    byte[] reply = Encoding.UTF8.GetBytes(body);
                    context.Response.StatusCode = 500;
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                });

                // The test project does not reference System.Net.Http; the client gets its HttpClient through reflection.
                object http = Activator.CreateInstance(Type.GetType("System.Net.Http.HttpClient, System.Net.Http, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", true));
                ApiClient client = (ApiClient)Activator.CreateInstance(typeof(ApiClient), root, http);
                ApiException failure = await Assert.ThrowsAsync<ApiException>(() => client.ProcessRequestAsync(new ErrorReport { Reason = "crash" }, CancellationToken.None));
                await server;

                Assert.Equal(500, failure.GetStatusCode());
                Assert.Equal(body, failure.GetResponseBody());
                Assert.Contains("\n\nStatus: 500\nResponse: \n" + new string('a', 512), failure.Message);
                Assert.DoesNotContain("TAIL", failure.Message);
                Assert.StartsWith("HTTP Response: \n\n" + body, failure.ToString());
            }
        }
    }
}
