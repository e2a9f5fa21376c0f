using System.Collections.Generic;
using PluginCore.RPC;
using PluginCore.Upload.Internal.Backend;
using PluginCore.Upload.RPC.Commands;
using PluginCore.Upload.RPC.Models;
using Xunit;
using ShellBuilding = PluginCore.Shared.Models.BuildingModel;
using CustomColumn = Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_CustomColumn;

namespace Garmeza.Tests
{
    /// <summary> The commands and handlers of 001_Garmeza. </summary>
    public class GarmezaIncomingTests
    {
        [Fact]
        public void BuildingSelectorGivesTheModelsOfTheAskedBuildingAndRefusesAnUnknownBuilding()
        {
            BuildingSelector selector = new BuildingSelector(
                new[] { new ShellBuilding { BuildingID = 7, Name = "North" } },
                new[] { new ViewBuildingModel { BuildingID = 7, Name = "Steel" }, new ViewBuildingModel { BuildingID = 8, Name = "Other" } });
            BuildingSelectorCommands commands = new BuildingSelectorCommands(selector);

            List<PluginCore.Shared.Models.PluginWeb_ViewBuildingModel> models = commands.GetBuildingModels(7);

            Assert.Equal(new[] { "Steel" }, models.ConvertAll(m => m.ModelName));
            Assert.Equal("Unknown", models[0].FileName);
            Assert.True(commands.CanCommit(new ShellBuilding { BuildingID = 7 }));
            Assert.False(commands.CanCommit(new ShellBuilding { BuildingID = 9 }));
            Assert.False(commands.CanCommit(null));
        }

        [Fact]
        public void DisciplineCommandsOfferThePagesLastSelectionUntilACommitClearsIt()
        {
            PluginWeb_DisciplineSelection cached = new PluginWeb_DisciplineSelection { Discipline = "Structure" };
            DisciplineMappingServiceCommands commands = new DisciplineMappingServiceCommands(new DisciplineMappingService(new[] { "Structure", "MEP" }, cached));

            Assert.Same(cached, commands.Initialize());
            Assert.Equal(new[] { "Structure", "MEP" }, commands.GetAllDisciplines());

            commands.Commit(cached);

            PluginWeb_DisciplineSelection fresh = commands.Initialize();
            Assert.NotSame(cached, fresh);
            Assert.True(fresh.ConstantDiscipline);
            Assert.True(fresh.BlankSubDiscipline);
            Assert.Equal(string.Empty, fresh.Discipline);
        }

        [Fact]
        public void LevelMappingCommitReplacesTheSessionFilesOfTheSameGuid()
        {
            PluginWeb_File first = new PluginWeb_File { Guid = "a", Name = "Level 1" };
            PluginWeb_File second = new PluginWeb_File { Guid = "b", Name = "Level 2" };
            LevelMappingServiceCommands commands = new LevelMappingServiceCommands(new LevelMappingService(new[] { first, second }, new CustomColumn[0]));

            commands.Commit(new List<PluginWeb_File> { new PluginWeb_File { Guid = "b", Name = "Roof" }, new PluginWeb_File { Guid = "z", Name = "Lost" } });

            Assert.Equal(new[] { "Level 1", "Roof" }, commands.Initialize().ConvertAll(f => f.Name));
        }

        [Fact]
        public void TimeoutRequestTurnsTheServicesInvalidInputAnswerIntoAPreconditionFailure()
        {
            TimeoutRequest request = new TimeoutRequest("http://localhost/api", System.TimeSpan.FromMinutes(1));

            PreconditionException thrown = Assert.Throws<PreconditionException>(() => request.HandleStatus("InvalidInput", "model locked", new System.Xml.Linq.XElement("Response"), "http://localhost/api/Upload"));
            Assert.Equal("model locked", thrown.Message);
            Assert.False(request.HandleStatus("NotFound", "no such model", null, "http://localhost/api/Upload"));
        }
    }
}
