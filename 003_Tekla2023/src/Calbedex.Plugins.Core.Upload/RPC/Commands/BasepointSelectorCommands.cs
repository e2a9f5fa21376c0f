/*
 * Command group that lets the client list, inspect and choose a basepoint on a BasepointSelector.
 * Initialize returns the available basepoints, CanCommit gates a choice and may ask the user to
 * confirm a change, and Commit hands the choice to the selector without repeating those checks.
 * The current and last uploaded basepoints are read straight from the selector.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using TalbeZa.Core.SharedCommands.MessageBoxCommands;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands
{
    [Commands]
    class BasepointSelectorCommands : CommandsBase, ICommitter<PluginWeb_Basepoint, List<PluginWeb_Basepoint>>
    {
        private readonly BasepointSelector _instance;

        internal BasepointSelectorCommands(BasepointSelector instance) => _instance = instance;

        public override string CommandsNamespace => "BasepointSelectorCommands";

        public void Commit(PluginWeb_Basepoint obj)
        {
            _instance.SelectBasepoint(obj);
        }

        public bool CanCommit(PluginWeb_Basepoint obj)
        {
            // A missing object or empty Id is rejected here, before the list lookup, so
            // BasepointIsInTheList never receives one.
            if (obj == null || string.IsNullOrEmpty(obj.Id))
                return false;

            if (!_instance.BasepointIsInTheList(obj))
                return false;

            var previousBasepoint = _instance.GetCurrentBasepoint();
            // Example: with current Id A, choosing B shows the dialog, while choosing A again, or
            // having no current basepoint, returns true without asking.
            if ((previousBasepoint != null) && (obj.Id != previousBasepoint.Id)) // this basepoint was different. check with the user
            {
                var result = MessageBoxes.Show(string.Empty, MessageFactory.Message003.GetText(), MessageFactory.Message107.GetText(), MessageFactory.Message022.GetButtonText(), MessageFactory.Message023.GetButtonText());
                
                if (!result.HasValue || result.Value == MessageBoxResult.No) // user selected "No" or closed the dialog
                    return false;
            }

            return true;
        }

        public List<PluginWeb_Basepoint> Initialize()
        {
            return _instance.GetAvailableBasepoints();
        }
        
        public PluginWeb_Basepoint GetCurrentBasepoint()
        {
            return _instance.GetCurrentBasepoint();
        }

        public PluginWeb_Basepoint GetLastUploadedBasepoint()
        {
            return _instance.GetLastUploadedBasepoint();
        }
    }
}
