/*
 * Backs a basepoint picker on the remote side by delegating to a BasepointPluginCommands instance
 * supplied at construction. Initialize lists the basepoints, CanCommit gates a selection, and
 * Commit passes the selection to SelectBasepoint. The current and default basepoints can be
 * queried separately.
 */
using static TalbeZa.Core.SharedCommands.MessageBoxCommands;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Comments;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands
{
    [Commands]
    internal class BasepointSelectorCommands : ServiceCommands,
        ICommitHandler<PluginWeb_Basepoint, List<PluginWeb_Basepoint>>
    {
        private readonly BasepointPluginCommands _instance;

        internal BasepointSelectorCommands(BasepointPluginCommands instance)
        {
            _instance = instance;
        }

        public override string CommandsNamespace => ResourceStrings.LookupString(-337316732);

        public void Commit(PluginWeb_Basepoint obj)
        {
            _instance.SelectBasepoint(obj);
        }

        /// <summary>
        /// A selection is refused when it is null, has no id, or is unknown to the instance. It is
        /// accepted outright when no basepoint is current yet or when its id equals the current
        /// one.
        /// </summary>
        public bool CanCommit(PluginWeb_Basepoint obj)
        {
            if (obj == null || string.IsNullOrEmpty(obj.Id)) return false;

            if (!_instance.HasBasepoint(obj)) return false;

            var currentBasepoint = _instance.GetCurrentBasepoint();
            if (currentBasepoint == null) return true;

            if (obj.Id != currentBasepoint.Id)
            {
                var yesNo = MessageBoxHelper.QueryMessage(string.Empty,
                    MessageCatalog.UPLOAD_DIALOG_IMPORT_RESTRICTION_NO_MATCHING_BASEPOINT_WARNING.GetText(),
                    MessageCatalog.UPLOAD_DIALOG_IMPORT_RESTRICTION_NO_MATCHING_BASEPOINT_WARNING_BODY.GetText(),
                    MessageCatalog.GENERAL_YES.GetButtonText(), MessageCatalog.GENERAL_NO.GetButtonText());

                // After the prompt for a differing id, a Yes answer or a null result refuses the
                // commit, and only a No answer lets it through.
                if (yesNo == null || yesNo == ButtonResult.Yes) return false;
            }

            return true;
        }

        public List<PluginWeb_Basepoint> Initialize()
        {
            return _instance.GetBasepoints();
        }

        public PluginWeb_Basepoint GetCurrentBasepoint()
        {
            return _instance.GetCurrentBasepoint();
        }

        /// <summary>
        /// Returns the instance's default basepoint.
        /// </summary>
        public PluginWeb_Basepoint GetLastUploadedBasepoint()
        {
            return _instance.GetDefaultBasepoint();
        }
    }
}
