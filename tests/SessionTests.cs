using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Xunit;

namespace Garmeza.Tests
{
    public class SessionTests
    {
        [Fact]
        public void SessionRepositoryAsksTheServiceForTheProjectsAndMapsThem()
        {
            SessionEventData repository = new SessionEventData("https://localhost/api/", "token", CadProgram.Tekla, 42);
            string address = null;
            string request = null;
            repository.Transport = (url, body) =>
            {
                address = url;
                request = body;
                return "<Response result=\"OK\"><Result><Item><Id>7</Id><Name>Tower</Name><SiteID>3</SiteID></Item></Result></Response>";
            };

            List<IPluginItem> items = repository.GetItems();

            Assert.Equal("https://localhost/api/GetItems", address);
            Assert.Contains("<projectId>42</projectId>", request);
            IPluginItem item = Assert.Single(items);
            Assert.Equal("Tower", item.Name);
            Assert.Equal(7L, item.GetItemContext().GetValue());
        }

        [Fact]
        public void SessionRepositoryFailsOnAServiceError()
        {
            SessionEventData repository = new SessionEventData("https://localhost/api", "token", CadProgram.Tekla, 42);
            repository.Transport = (url, body) => "<Response result=\"NotAuthorized\" message=\"expired\" />";

            CalbedexShared.RPC.BaseClient.ServerException error = Assert.Throws<CalbedexShared.RPC.BaseClient.ServerException>(() => repository.GetRootItem());

            Assert.Equal("NotAuthorized", error.Result);
        }
    }
}
