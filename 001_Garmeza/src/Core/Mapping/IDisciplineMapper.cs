/*
 * Maps a discipline selection using property changes and id-string discipline pairs, returning a
 * selection.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal interface IDisciplineMapper {
    PluginWeb_DisciplineSelection MapDiscipline(PluginWeb_DisciplineSelection selection, List<PluginWeb_PropertyChanges> changes, List<KeyValueRpc_IdString> disciplines);
}
