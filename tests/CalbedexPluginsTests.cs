using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using Xunit;

namespace Garmeza.Tests
{
    /// <summary>The handlers, commands and screens' logic of 010_CalbedexPlugins, 011_Core and 006.</summary>
    public class CalbedexPluginsTests
    {
        private sealed class BoxUploadPlugin : UploadPluginBase
        {
            public BoxUploadPlugin() : base(new App.TeklaModelDataProvider(new Tekla.Structures.Model.Model())) { }
            protected override IWebViewHost2 CreateClientTarget() => null;
            protected override void OnCloseConfirmed() { }
            protected override void OnSessionClosing() { }
        }

        private static CAD_BoxProperty TextBoxProperty(long id) => new CAD_BoxProperty
        {
            PropertyName = "Phase",
            PropertyDefinitionMasterID = (EntityId)id,
            PropertyType = PropertyTypeEnum.Text,
            IsEditable = true,
            RequiredForAssetTypes = new List<AssetTypeEnum> { AssetTypeEnum.Model },
        };

        [Fact]
        public void BoxPropertyTakesTheValueOfTheModelAttributeMappedToIt()
        {
            BoxUploadPlugin plugin = new BoxUploadPlugin();
            plugin.SetUploadContext(new DefaultFactory());
            plugin.GetUploadState2().UploadSettings.AddOrUpdateSetting("5001", "ProjectName");
            CadPropertyAdapter handler = new CadPropertyAdapter(TextBoxProperty(5001));
            string modelPath = new Tekla.Structures.Model.Model().GetInfo().ModelPath;
            PluginWeb_File model = new PluginWeb_File { NativeFileGuid = modelPath, FileAssetType = ViewKind.Model };
            model.Properties.Add(handler.GetEmptyPropertyObject());

            handler.ProcessFiles(plugin, new List<PluginWeb_File> { model });

            Assert.Equal(new List<ViewKind> { ViewKind.Model, ViewKind.IFC }, handler.GetAssetTypes());
            Assert.Equal(new Tekla.Structures.Model.Model().GetProjectInfo().Name, handler.GetFileValue(model));
        }

        [Fact]
        public void BoxPropertyIsRequiredOnlyWhereTheFileFolderAsksForItForThatKindOfFile()
        {
            CadPropertyAdapter handler = new CadPropertyAdapter(TextBoxProperty(5002));
            PluginWeb_Folder root = new PluginWeb_Folder { ID = 1 };
            root.Children.Add(new PluginWeb_Folder { ID = 7, RequiredModelMetaData = new List<LongId> { 5002 } });
            PluginWeb_File model = new PluginWeb_File { FileAssetType = ViewKind.Model, BoxData = new PluginWeb_BoxData { FolderId = 7 } };
            PluginWeb_File drawing = new PluginWeb_File { FileAssetType = ViewKind.Drawing, BoxData = new PluginWeb_BoxData { FolderId = 7 } };
            PluginWeb_File elsewhere = new PluginWeb_File { FileAssetType = ViewKind.Model, BoxData = new PluginWeb_BoxData { FolderId = 1 } };

            Assert.True(handler.IsRequiredFor(new List<PluginWeb_Folder> { root }, model));
            Assert.False(handler.IsRequiredFor(new List<PluginWeb_Folder> { root }, drawing));
            Assert.False(handler.IsRequiredFor(new List<PluginWeb_Folder> { root }, elsewhere));
        }
    }
}
