using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using FluentValidation;
using Xunit;

namespace Garmeza.Tests
{
    public class Tekla2023Tests
    {
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void RestApiClientPostsCamelCaseJsonWithItsHeadersAndReadsTheAnswer()
        {
            string prefix = $"http://localhost:{FreePort()}/";
            using (HttpListener server = new HttpListener())
            {
                server.Prefixes.Add(prefix);
                server.Start();
                string body = null, auth = null, extra = null, contentType = null;
                Task serve = Task.Run(() =>
                {
                    HttpListenerContext context = server.GetContext();
                    using (StreamReader reader = new StreamReader(context.Request.InputStream))
                        body = reader.ReadToEnd();
                    auth = context.Request.Headers["Authorization"];
                    extra = context.Request.Headers["X-Project"];
                    contentType = context.Request.ContentType;
                    byte[] answer = Encoding.UTF8.GetBytes("{\"ok\":true}");
                    context.Response.StatusCode = 200;
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                });

                RestApiClient client = new RestApiClient();
                client.SetAuthorization("Bearer token");
                client.SetHeaders(new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("X-Project", "p1") });
                RestApiClient.ApiResponse response = client.Post(prefix + "items", new { ItemName = "Beam", Note = (string)null }, null);

                Assert.True(response.IsSuccess());
                Assert.Equal("{\"ok\":true}", response.ReadContent());
                serve.Wait(5000);
                Assert.Equal("{\"itemName\":\"Beam\"}", body);
                Assert.Equal("Bearer token", auth);
                Assert.Equal("p1", extra);
                Assert.Equal("application/json", contentType);
            }
        }

        [Fact]
        public void RestApiClientRefusesAFormBodyThatCannotBeEncoded()
        {
            Assert.Throws<ArgumentException>(() => RestApiClient.SerializeBody(new NameValueCollection { { "a", "b" } }, out string _));
        }

        [Fact]
        public void CompressedFileReaderReadsTheFirstEntryOfACompressedFileAndPlainFilesAsTheyAre()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string source = Path.Combine(dir, "source");
                Directory.CreateDirectory(source);
                File.WriteAllText(Path.Combine(source, "model.xml"), "<model name=\"A\" />");
                string packed = Path.Combine(dir, "model.dvgz");
                ZipFile.CreateFromDirectory(source, packed);
                string plain = Path.Combine(dir, "model.xml");
                File.WriteAllText(plain, "<model name=\"B\" />");

                Assert.Equal("A", (string)CompressedFileReader.LoadXElement(packed).Attribute("name"));
                Assert.Equal("<model name=\"A\" />", CompressedFileReader.LoadText(packed));
                Assert.Equal("B", CompressedFileReader.LoadXmlDocument(plain).DocumentElement.GetAttribute("name"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Theory]
        [InlineData("PROGRA~1.TXT", true)]
        [InlineData("AB~12.C", true)]
        [InlineData("PROGRAM~1.TXT", false)]
        [InlineData("PROG~A.TXT", false)]
        [InlineData("PROG~1.TEXT", false)]
        [InlineData("~1.TXT", false)]
        [InlineData("PROGRA1.TXT", false)]
        [InlineData("  ", false)]
        public void FileNameValidatorAcceptsOnlyShortDosNames(string name, bool valid)
        {
            Assert.Equal(valid, FileNameValidator.IsValidFileName(name));
        }

        [Fact]
        public void NameFormatterLowersTheFirstLetterUnlessTheNameStartsWithAnAcronym()
        {
            NameFormatter formatter = new NameFormatter();
            Assert.Equal("projectName", formatter.FormatName("ProjectName"));
            Assert.Equal("IDs", formatter.FormatKey("IDs"));
            Assert.Equal("X", formatter.FormatLabel("X"));
            Assert.Null(formatter.FormatTitle(null));
        }

        private sealed class Job
        {
            public int Priority;
        }

        [Fact]
        public void IndexedHeapGivesItemsInOrderAndDropsRemovedOnes()
        {
            IndexedHeap<Job> heap = new IndexedHeap<Job>(2, (a, b) => a.Priority < b.Priority);
            foreach (int p in new[] { 5, 3, 8, 1 })
                heap.Enqueue(new Job { Priority = p });
            heap.Heapify();
            PackedFlags handle = heap.Enqueue(new Job { Priority = 2 });
            heap.Enqueue(new Job { Priority = 7 });
            heap.Remove(handle);

            Assert.Equal(1, heap.Peek().Priority);
            List<int> order = new List<int>();
            while (!heap.IsEmpty())
                order.Add(heap.Dequeue().Priority);
            Assert.Equal(new[] { 1, 3, 5, 7, 8 }, order);
        }

        [Fact]
        public void SemiJoinAndAntiJoinSplitByMatchingKeys()
        {
            int[] outer = { 1, 2, 3, 4 };
            string[] inner = { "2", "4", "4", "9" };

            Assert.Equal(new[] { 2, 4 }, outer.SemiJoin(inner, o => o.ToString(), i => i).ToArray());
            Assert.Equal(new[] { 1, 3 }, outer.AntiJoin(inner, o => o.ToString(), i => i).ToArray());
            Assert.Throws<ArgumentException>(() => outer.AsQueryable().SemiJoin(inner, o => o.ToString(), i => i).ToArray());
            Assert.Equal(new[] { 2, 2, 1 }, EnumerableExtensions.Chunk(Enumerable.Range(0, 5), 2).Select(c => c.Count).ToArray());
        }

        [Fact]
        public void WeightedEntryWritesKeyDescriptionAndWeight()
        {
            XElement element = new WeightedEntry("k1", "Steel", 2.5).ToXElement();

            Assert.Equal(3, element.Attributes().Count());
            Assert.Equal("Steel", (string)element.Attribute("description"));
            Assert.Equal(2.5, (double)element.Attribute("weight"));
            Assert.Throws<ArgumentException>(() => new WeightedEntry("k1", "Steel", double.NaN));
            Assert.Throws<ArgumentException>(() => new WeightedEntry(" ", "Steel", 1));
        }

        [Fact]
        public void BaseValidatorFailsWithoutAnItemToCheck()
        {
            CreateConfigurationValidator validator = new CreateConfigurationValidator();

            FluentValidation.Results.ValidationResult result = validator.Validate(new ValidationContext<CreateViewConfiguration>(null));

            Assert.False(result.IsValid);
            Assert.StartsWith(string.Format(StringTable.GetString(-260652174), validator), result.Errors.Single().ErrorMessage);
            Assert.True(validator.Validate(new CreateViewConfiguration()).IsValid);
        }

        [Fact]
        public void ComponentFileExtensionsListTheAttributeFilesOfTheModelAndSetOnlyGivenValues()
        {
            Tekla.Structures.Model.Model model = new Tekla.Structures.Model.Model();
            string folder = Path.Combine(model.GetInfo().ModelPath, "attributes");
            Directory.CreateDirectory(folder);
            string name = Guid.NewGuid().ToString("N") + ".j1";
            File.WriteAllText(Path.Combine(folder, name), "");
            try
            {
                Assert.Contains(name, ComponentFileExtensions.ListModelFileNames(model));
            }
            finally
            {
                File.Delete(Path.Combine(folder, name));
            }

            Tekla.Structures.Model.Component component = new Tekla.Structures.Model.Component();
            ComponentFileExtensions.SetIntAttribute(component, "count", 0);
            ComponentFileExtensions.SetStringAttribute(component, "name", "");
            ComponentFileExtensions.SetIntAttribute(component, "width", 200);
            int count = -1, width = 0;
            string text = null;
            Assert.False(component.GetAttribute("count", ref count));
            Assert.False(component.GetAttribute("name", ref text));
            Assert.True(component.GetAttribute("width", ref width));
            Assert.Equal(200, width);
        }

        [Fact]
        public void Vector2GivesTheSignedAngleInDegreesAndNormalizes()
        {
            Assert.Equal(90.0, Vector2.Angle(new Vector2(1, 0), new Vector2(0, 1)), 9);
            Assert.Equal(-90.0, Vector2.Angle(new Vector2(0, 1), new Vector2(1, 0)), 9);
            Assert.Equal(180.0, Vector2.Angle(new Vector2(1, 0), new Vector2(-2, 0)), 9);

            Vector2 v = new Vector2(3, 4);
            v.Normalize();
            Assert.Equal(0.6, v.X, 9);
            Assert.Equal(0.8, v.Y, 9);
            Assert.Equal(11.0, new Vector2(1, 2).Dot(new Vector2(3, 4)), 9);
        }

        [Fact]
        public void ProgressReporterGivesThePageHeightToItsCallbackAndNoProjectWithoutASession()
        {
            double height = 0;
            ProgressReporter reporter = new ProgressReporter { ProgressCallback = h => height = h };
            TalbeZa.SharedCommands.WebViewSharedCommands commands = new TalbeZa.SharedCommands.WebViewSharedCommands { WebViewSharedCommandsBehaviour = reporter };

            commands.WebViewWindowDialogHeightUpdated(240.5);

            Assert.Equal(240.5, height);
            Assert.Null(commands.GetProjectID());
            Assert.False(reporter.IsLoggedIn());
        }
    }
}
