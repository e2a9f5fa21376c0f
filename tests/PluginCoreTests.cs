using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Newtonsoft.Json.Linq;
using TalbeZa.Core.SharedCommands;
using TalbeZa.SharedClientServices;
using Xunit;
using OlderCommentServiceCommands = PluginCore.Comments.CommentServiceCommands;
using OlderMessageBoxCommands = TalbeZa.SharedCommands.MessageBoxCommands;
using OlderWebViewSharedCommands = TalbeZa.SharedCommands.WebViewSharedCommands;

namespace Garmeza.Tests
{
    public class PluginCoreTests
    {
        // The page's calls reach a command class through the dispatcher that ScriptWebView.RegisterCommands puts over it.
        private sealed class EmptyOnNull : IStringConverter<object>
        {
            public string ConvertToText(object value) => string.Empty;
            public object ConvertNullToEmpty(object value) => value ?? string.Empty;
        }

        private static JObject Call(ServiceCommands commands, string method, string parameters)
        {
            CallDispatcher<ServiceCommands, object> dispatcher = new CallDispatcher<ServiceCommands, object>(commands, new EmptyOnNull());
            return JObject.Parse(dispatcher.InvokeEnvelope("call@" + method + "@{\"value\":" + parameters + "}", false).Item2);
        }

        [Fact]
        public void FolderSelectionHandsTheFoldersToThePageAndTheChosenOnesBack()
        {
            List<FolderSelectionCommands.FolderSelectionFolder> chosen = null;
            FolderSelectionCommands commands = new FolderSelectionCommands
            {
                GetFolderSelectionComponentInfoFunc = () => new FolderSelectionCommands.FolderSelectionComponentInfo
                {
                    HeaderText = "Upload to",
                    Folders = new List<FolderSelectionCommands.FolderSelectionFolder>
                    {
                        new FolderSelectionCommands.FolderSelectionFolder { FolderID = 12, Name = "Plans", FileCollectionID = 3 },
                    },
                },
                OnConfirmButtonClickedAction = folders => chosen = folders,
            };

            JObject info = Call(commands, "GetFolderSelectionComponentInfo", "{}");
            JToken folder = info["Value"]["Folders"][0];
            JObject confirmed = Call(commands, "OnConfirmButtonClicked", "{\"selectedFolders\":[" + folder.ToString() + "]}");

            Assert.Equal(0, (int)confirmed["Result"]);
            FolderSelectionCommands.FolderSelectionFolder back = Assert.Single(chosen);
            Assert.Equal("Plans", back.Name);
            Assert.Equal(12L, (long)back.FolderID.Value);
            Assert.Equal(3L, (long)back.FileCollectionID);
        }

        [Fact]
        public void FolderSelectionConfirmWithoutFoldersIsRefusedBeforeTheHandler()
        {
            bool confirmed = false;
            FolderSelectionCommands commands = new FolderSelectionCommands { OnConfirmButtonClickedAction = folders => confirmed = true };

            JObject missing = Call(commands, "OnConfirmButtonClicked", "{}");
            JObject unknown = Call(commands, "OnBackButtonClicked", "{}");

            Assert.Equal(3, (int)missing["Result"]);
            Assert.Equal(2, (int)unknown["Result"]);
            Assert.False(confirmed);
        }

        [Fact]
        public void LanguageClientTellsThePageTheNewLanguage()
        {
            BlockingCollection<InvocationRecord> toPage = new BlockingCollection<InvocationRecord>(1);
            WebViewSharedLanguageClientService client = new WebViewSharedLanguageClientService();
            client.Initialize(toPage, new BlockingCollection<PropertyMappingEntry>(1));

            client.UpdateLanguage(new Language { LanguageKey = "de", LanguageValue = "Deutsch" });

            string posted = null;
            using (CancellationTokenSource stop = new CancellationTokenSource())
            {
                new QueueConsumer(stop.Token, toPage, message => { posted = message; stop.Cancel(); }, (message, error) => stop.Cancel()).Consume();
            }
            Assert.Contains("WebViewSharedLanguageClientService", posted);
            Assert.Contains("updateLanguage", posted);
            Assert.Contains("{\"languageKey\":\"de\",\"languageValue\":\"Deutsch\"}", posted);
        }

        [Fact]
        public void OlderMessageBoxGivesThePageItsInfoOnlyOnceSetAndHandsTheClickedButtonBack()
        {
            int clicked = -1;
            OlderMessageBoxCommands commands = new OlderMessageBoxCommands { OnMessageBoxButtonClickAction = id => clicked = id };

            JObject unset = Call(commands, "GetMessageBoxInfo", "{}");
            commands.MessageBoxInfo = new OlderMessageBoxCommands.MessageBoxComponentInfo
            {
                MessageBoxHeaderText = "Upload",
                MessageBoxIconType = MessageBoxIconType.Warning,
                MessageBoxButtonInfos = new List<OlderMessageBoxCommands.MessageBoxComponentButtonInfo>
                {
                    new OlderMessageBoxCommands.MessageBoxComponentButtonInfo { ButtonID = 7, ButtonText = "Cancel", ButtonType = MessageBoxButtonType.Cancel },
                },
            };
            JObject info = Call(commands, "GetMessageBoxInfo", "{}");
            Call(commands, "OnMessageBoxButtonClick", "{\"buttonID\":7}");

            Assert.Equal(1, (int)unset["Result"]);
            Assert.Equal(0, (int)info["Result"]);
            Assert.Equal("Upload", (string)info["Value"]["MessageBoxHeaderText"]);
            Assert.Equal(2, (int)info["Value"]["MessageBoxIconType"]);
            Assert.Equal(3, (int)info["Value"]["MessageBoxButtonInfos"][0]["ButtonType"]);
            Assert.Equal(7, clicked);
        }

        private sealed class SignedInHost : IWebViewBehaviour
        {
            public double Height;
            public string GetAuthToken() => "token";
            public LongId? GetProjectId() => 42;
            public void CloseProgram() { }
            public void UpdateDialogHeight(double heightInPixels) => Height = heightInPixels;
            public bool IsLoggedIn() => true;
        }

        [Fact]
        public void OlderWebViewSharedCommandsAskTheHostForSignInAndProjectAndTellItTheHeight()
        {
            SignedInHost host = new SignedInHost();
            OlderWebViewSharedCommands commands = new OlderWebViewSharedCommands { WebViewSharedCommandsBehaviour = host };

            Assert.Equal("token", (string)Call(commands, "GetAuth", "{}")["Value"]);
            Assert.Equal(42, (int)Call(commands, "GetProjectID", "{}")["Value"]);
            Call(commands, "WebViewWindowDialogHeightUpdated", "{\"heightInPixels\":300.5}");
            Assert.Equal(300.5, host.Height);
        }

        private sealed class CommentPageHost : ICommentsHost, PluginCore.Interfaces.ICommentsCommand
        {
            public bool Creatable;
            public List<string> Calls = new List<string>();
            public PluginCore.Shared.Interfaces.IUiService GetUiService() => null;
            public void ShowComment(int commentId) => Calls.Add("show " + commentId);
            public void CreateComment() => Calls.Add("add");
            public void NotifyParentRefreshOnClose() => Calls.Add("refresh");
            public void SelectFile(string drawingId) => Calls.Add("file " + drawingId);
            public void SelectModel(PluginCore.RPC.BoxCommentLocationModel model) { }
            public PluginCore.RPC.BoxCommentLocationModel GetModel() => null;
            public string GetScreenShot() => null;
            public bool CanCreate() => Creatable;
        }

        [Fact]
        public void OlderCommentPageShowsCommentsAndAddsOneOnlyWhereTheModelSideCanCreate()
        {
            CommentPageHost host = new CommentPageHost();
            OlderCommentServiceCommands commands = new OlderCommentServiceCommands(host, host);

            Call(commands, "BoxCommentShow", "{\"commentID\":15}");
            Call(commands, "BoxCommentAdd", "{}");
            host.Creatable = true;
            Call(commands, "BoxCommentAdd", "{}");
            Call(commands, "SelectFile", "{\"drawingId\":\"A-1\"}");
            Call(commands, "NotifyParentRefreshOnClose", "{}");
            JObject changeProject = Call(commands, "BoxCommentChangeProject", "{}");

            Assert.Equal(new[] { "show 15", "add", "file A-1", "refresh" }, host.Calls);
            Assert.Equal(1, (int)changeProject["Result"]);
        }
    }
}
