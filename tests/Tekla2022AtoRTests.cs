using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Validation.VersionValidation;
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

        private enum Level
        {
            Low = 1,
            High = 3,
            Middle = 2
        }

        [Fact]
        public void PacketBlockSurvivesItsOwnTextWithEscapedLinesAndDates()
        {
            DateTime at = new DateTime(2026, 12, 10, 21, 5, 7, 450);

            Block block = Block.Create("Exported {0} on {1}", new object[] { "model\r\nA", at });
            Block parsed = Block.Parse(block);

            Assert.True(parsed.IsValid);
            Assert.Equal("Exported {0} on {1}", parsed.Text);
            Assert.Equal("model\\nA", parsed.Values[0]);
            Assert.Equal(new DateTime(2026, 12, 10, 21, 5, 7), parsed.Values[1]);
        }

        [Fact]
        public void PacketBlockFormatsItsValuesInKeyOrderAndLeavesPlainTextAlone()
        {
            Block block = Block.Parse(Block.Create("{0}-{1}", new object[] { "a", "b" }));

            Assert.Equal("b/a", block.Format("{1}/{0}"));
            Assert.False(Block.Parse("plain text").IsValid);
            Assert.Equal("{0}", Block.Parse("plain text").Format("{0}"));
        }

        [Fact]
        public void ElementValidatorRejectsAnElementWithoutAttributes()
        {
            FluentValidation.Results.ValidationResult result = new XElementValidator().Validate(new XElement("comment"));

            Assert.False(result.IsValid);
            Assert.Equal("-3", Assert.Single(result.Errors).ErrorCode);
        }

        [Fact]
        public void StringDefaultResolverWritesNullTextsAsEmptyInCamelCase()
        {
            JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new StringDefaultContractResolver() };

            Assert.Equal("{\"title\":\"\",\"count\":2}", JsonConvert.SerializeObject(new Note { Count = 2 }, settings));
        }

        [Fact]
        public void ValueDictionariesCompareByContentNotByOrder()
        {
            var comparer = new ValueEqualityDictionary<int>.DictionaryEqualityComparer();
            var first = new ValueEqualityDictionary<int> { { "b", 2 }, { "a", 1 } };
            var same = new ValueEqualityDictionary<int> { { "a", 1 }, { "b", 2 } };
            var other = new ValueEqualityDictionary<int> { { "a", 1 }, { "b", 3 } };

            Assert.True(comparer.Equals(first, same));
            Assert.Equal(comparer.GetHashCode(first), comparer.GetHashCode(same));
            Assert.False(comparer.Equals(first, other));
            Assert.False(comparer.Equals(first, null));
        }

        [Fact]
        public void HandleRegistryGivesEachHandleOneRunningId()
        {
            HandleRegistry registry = new HandleRegistry();

            Assert.Equal(1, registry.GetOrAddId(900L, false));
            Assert.Equal(2, registry.GetOrAddId(77L, false));
            Assert.Equal(1, registry.GetOrAddId(900L, true));
            Assert.True(registry.TryGetId(77L, out int id, false));
            Assert.Equal(2, id);
            Assert.False(registry.TryGetId(5L, out _, false));
            Assert.Equal(2, registry.GetMaxValue());
        }

        [Fact]
        public void EnumUtilsPicksTheLargestValueAndRejectsAnEmptyList()
        {
            Assert.Equal(Level.High, EnumUtils.MaxEnumValue(new List<Level> { Level.Middle, Level.High, Level.Low }));
            Assert.Throws<ArgumentException>(() => EnumUtils.MaxEnumValue(new List<Level>()));
            Assert.Throws<ArgumentException>(() => EnumUtils.MaxEnumValue(new List<int> { 1 }));
        }

        [Fact]
        public void TempFilesGoToThePluginFolderOfTheProgramAndProcess()
        {
            CADVersion cad = new CADVersion(CadProgram.Tekla, "Export to Web", "2022.0", "2022.0.2022-03-01.22.0.1", "english", null);
            ValidationState.Initialize(cad, new PluginVersion("2.3.1"));

            string file = TempFolders.CreateTempFile();
            try
            {
                Assert.True(File.Exists(file));
                string folder = Path.GetDirectoryName(file);
                Assert.Equal(System.Diagnostics.Process.GetCurrentProcess().Id.ToString(), Path.GetFileName(folder));
                Assert.Equal(CadProgram.Tekla.ToString(), Path.GetFileName(Path.GetDirectoryName(folder)));
                Assert.Contains("CalbedexBIM_CAD_Integration", folder);
            }
            finally
            {
                File.Delete(file);
            }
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
        public async Task HttpServiceReadsPostsAndFailsOnAnErrorStatus()
        {
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string root = "http://localhost:" + port + "/";
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add(root);
                listener.Start();
                Task server = Task.Run(() =>
                {
                    for (int i = 0; i < 3; i++)
                    {
                        HttpListenerContext context = listener.GetContext();
                        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                        byte[] reply = Encoding.UTF8.GetBytes(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + body);
                        context.Response.StatusCode = context.Request.Url.AbsolutePath == "/missing" ? 404 : 200;
                        context.Response.OutputStream.Write(reply, 0, reply.Length);
                        context.Response.Close();
                    }
                });

                HttpService service = new HttpService();

                Assert.Equal("GET /models ", service.GetString(root + "models"));
                Assert.Equal("POST /upload {\"a\":1}", service.PostString(root + "upload", "{\"a\":1}"));
                Assert.Throws<WebException>(() => service.GetString(root + "missing"));
                await server;
            }
        }
    }
}
