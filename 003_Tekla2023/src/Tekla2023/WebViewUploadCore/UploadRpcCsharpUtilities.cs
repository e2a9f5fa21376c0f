/*
 * Picks a discipline selection, given the current one, the property changes and the saved user
 * mappings.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal interface IDisciplineSelector
{
    PluginWeb_DisciplineSelection SelectDiscipline(PluginWeb_DisciplineSelection disciplineSelection,
        List<PluginWeb_PropertyChanges> changes,
        List<KeyValueRpc_IdString> savedUserMappings);
}
