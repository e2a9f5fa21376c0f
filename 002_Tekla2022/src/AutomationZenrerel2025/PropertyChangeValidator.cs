/*
 * Checks one key/value property change: only the text-property and sub-discipline keys are
 * limited, and only when their value is a string, so other keys and non-string values pass.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class PropertyChangeValidator : EntityValidator2<PluginWeb_PropertyChanges>
{
    private bool HandleValidation_property(KeyValueRpc_IdObject rcvr)
    {
        bool result;
        result = true;
        if (rcvr.Key == TextPropertyHandler.TextPropertyId || rcvr.Key == SubDisciplineConstants.SubDisciplineId)
        {
            string text = rcvr.Value as string;
            if (text != null)
            {
                // A length of 255 passes and 256 fails; each check can only clear result, so both
                // must hold.
                result &= text.Length < 256;
                result &= !TextHelper.HasControlChar(text);
            }
        }

        return result;
    }
} // PropertyChangeValidator
