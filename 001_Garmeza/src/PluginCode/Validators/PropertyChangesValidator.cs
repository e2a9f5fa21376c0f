/*
 * Validator type that PropertyConverter.Validate runs over property change sets, with a check that
 * rejects string values containing control characters.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class PropertyChangesValidator : EntityValidator2<PluginWeb_PropertyChanges>
{
    private static bool HasNoControlChars(KeyValueRpc_IdObject change)
    {
        var isValid = true;
        // Non-string or null values pass unchecked.
        var text = change.Value as string;
        if (text != null)
        {
            isValid &= !FileNameHelper.ContainsControlChar(text);
        }

        return isValid;
    }
}
