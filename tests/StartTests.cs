using System;
using System.Collections.Generic;
using System.Net;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Validation.VersionValidation;
using Xunit;

// The program keeps its session, level registry and page calls in static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Garmeza.Tests
{
    public class StartTests
    {
        private sealed class RecordingLoginDialog : ILoginDialog
        {
            public int Closed;

            public void AddLoginHandler(EventHandler<MessageEventArgs> handler) { }
            public void RemoveLoginHandler(EventHandler<MessageEventArgs> handler) { }
            public void AddResultHandler(EventHandler<bool> handler) { }
            public void RemoveResultHandler(EventHandler<bool> handler) { }
            public MessageEventArgs ShowLogin(string address, Func<string, string> translate, IntPtr owner, string title, Func<string, string> resolve) => null;
            public void CloseLogin() => Closed++;
            public NetworkCredential GetCredentials() => Closed == 0 ? new NetworkCredential("user", "secret") : null;
        }

        [Fact]
        public void ClearSourceClosesTheLoginOfTheActiveSource()
        {
            RecordingLoginDialog dialog = new RecordingLoginDialog();
            ActiveSourceRelay.SetSource(dialog);
            Assert.True(ActiveSourceRelay.GetInstance().HasSource());

            ActiveSourceRelay.GetInstance().ClearSource();

            Assert.Equal(1, dialog.Closed);
            Assert.False(ActiveSourceRelay.GetInstance().HasSource());
        }

    }

    public class CommandTests
    {
        [Fact]
        public void OpenWindowCommandOpensNothingWithoutASignedInSession()
        {
            PluginRegistry registry = new PluginRegistry(IntPtr.Zero);

            ConnectionWatcher.OpenModal(registry);

            Assert.Null(registry.GetLastPlugin());
        }

        [Fact]
        public void BoxAddOffersTheOpenModelAsTheFileToUpload()
        {
            Tekla.Structures.Model.Model model = new Tekla.Structures.Model.Model();
            App.TeklaModelDataProvider provider = new App.TeklaModelDataProvider(model);
            ComponentContext context = new ComponentContext();

            context.Load(new AtoCWebApi(), 0, 10, ImportResult.Create(new DataGateway(provider)));

            Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File file = Assert.Single(context.Files);
            Assert.Equal(ViewKind.Model, file.FileAssetType);
            Assert.Equal("Model.db1", file.FileName);
            Assert.Equal(model.GetProjectInfo().Name, provider.GetValue("ProjectName", file.NativeFileGuid));
            Assert.Null(provider.GetValue("ProjectName", "another file"));
        }
    }

    public class VersionGateTests
    {
        private static readonly PluginVersion Current = new PluginVersion("2.3.1");

        [Fact]
        public void ListedVersionIsValidUnlessItsUpdateFlagIsSet()
        {
            ValidationResult2 valid = VersionGate.ResolveStatus(Current, new List<PluginVersionKey> { new PluginVersionKey(new PluginVersion("2.3.1"), false) });
            ValidationResult2 outdated = VersionGate.ResolveStatus(Current, new List<PluginVersionKey> { new PluginVersionKey(new PluginVersion("2.3.1"), true) });

            Assert.Equal(ValidationOutcome.Valid, valid.GetOutcome());
            Assert.True(valid.IsValid());
            Assert.Equal(ValidationOutcome.Outdated, outdated.GetOutcome());
            Assert.True(outdated.IsValid());
        }

        [Fact]
        public void UnlistedOrUnreadableVersionIsUnsupportedAndNoListIsUnavailable()
        {
            List<PluginVersionKey> sources = new List<PluginVersionKey> { new PluginVersionKey(new PluginVersion("2.2.0"), false) };

            Assert.Equal(ValidationOutcome.Unsupported, VersionGate.ResolveStatus(Current, sources).GetOutcome());
            Assert.Equal(ValidationOutcome.Unsupported, VersionGate.ResolveStatus(new PluginVersion("latest"), sources).GetOutcome());
            Assert.False(VersionGate.ResolveStatus(null, sources).IsValid());
            Assert.Equal(ValidationOutcome.Unavailable, VersionGate.ResolveStatus(Current, new List<PluginVersionKey>()).GetOutcome());
        }
    }
}
