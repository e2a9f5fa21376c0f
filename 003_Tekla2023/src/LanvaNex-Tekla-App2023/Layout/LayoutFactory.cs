/*
 * Builds an active Layout at the given index from a replacer, settings and groups.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class LayoutFactory : IMappingEvaluator
{
    public LayoutResult Evaluate(TextReplacer replacer, List<PluginSettings2> settings, List<LayoutGroup> groups, int index)
    {
        // ToList copies the settings list, so later changes to the caller's list do not reach the
        // layout. The groups list is shared as passed.
        var layout = new Layout(replacer, settings.ToList(), groups);
        layout.SetActive(true);
        layout.SetIndex(index);
        return layout;
    }
}
