using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ChangeSummary;
using Xunit;

namespace Garmeza.Tests
{
    public class ChangeSummaryClientTests
    {
        private static XElement Command(FakeService service, int index) => XElement.Parse(service.Requests[index].Item2).Elements().Single();

        [Fact]
        public void CadClientReadsTheSitesWithTheUsersAuthentication()
        {
            using (FakeService service = new FakeService((path, body) => FakeService.Ok(
                "<Response status=\"OK\" statusMessage=\"\"><Value><Item ID=\"12\" Name=\"Hospital\" AdminSiteRightsID=\"7\"><Applications /></Item></Value></Response>")))
            {
                UploadClient client = new UploadClient("token-8", UploadClient.CADServiceCommandsCADProgramEnum.Tekla, service.Url.TrimEnd('/'));

                UploadClient.ViewSite site = Assert.Single(client.GetSites());

                Assert.Equal(12, site.ID);
                Assert.Equal("Hospital", site.Name);
                Assert.Equal(7, site.AdminSiteRightsID);
                Assert.Equal("/GetUserSites", service.Paths.Single());
                XElement command = Command(service, 0);
                Assert.Equal("token-8", (string)command.Attribute("auth"));
                Assert.EndsWith("Tekla", (string)command.Attribute("program"));
            }
        }

        [Fact]
        public void CadClientNamesTheCaptureArgumentsAsTheServiceDoes()
        {
            using (FakeService service = new FakeService((path, body) => FakeService.Ok("<Response status=\"OK\" statusMessage=\"\" />")))
            {
                UploadClient client = new UploadClient("token", UploadClient.CADServiceCommandsCADProgramEnum.Tekla, service.Url.TrimEnd('/'));

                client.UploadCapture("slot-1", 4, "scan.e57", UploadClient.CaptureElementTypeEnum.Pointcloud, new DateTime(2024, 5, 1, 0, 0, 0, DateTimeKind.Utc), new UploadClient.AppAABB());

                XElement command = Command(service, 0);
                Assert.Equal("CaptureElementUpload", command.Name.LocalName);
                Assert.Equal("slot-1", (string)command.Attribute("payloadGuid"));
                Assert.Equal("4", (string)command.Attribute("groupID"));
                Assert.Equal("scan.e57", (string)command.Attribute("dataDescriptor"));
                Assert.NotNull((XObject)command.Attribute("fileType") ?? command.Element("fileType"));
                Assert.NotNull((XObject)command.Attribute("recordingTime") ?? command.Element("recordingTime"));
                Assert.NotNull(command.Element("aabb"));
            }
        }

    }
}
