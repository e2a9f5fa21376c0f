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
    }
}
