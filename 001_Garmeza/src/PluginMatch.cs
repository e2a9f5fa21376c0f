/*
 * Decides once, when built, whether a document's author corresponds to a plugin, and keeps that
 * verdict alongside the document and a path for later reads. Both names go through StripSuffix and
 * SanitizeFileName before comparing. A ProjectSection with a label is matched against strings
 * built from plugin name and label.
 */
using System.Linq;
using Calbedex.Plugins.Core.Shared.Models;

internal sealed class PluginMatch
{
    private readonly DocumentInfo target;
    private readonly bool isMatch;
    private readonly string path;

    public PluginMatch(Plugin_AbstractData plugin, DocumentInfo documentInfo, string path)
    {
        target = documentInfo;
        // Computed once here; IsMatch returns this stored result without re-evaluating.
        isMatch = Matches(plugin, documentInfo);
        this.path = path;
    }

    public DocumentInfo GetTarget()
    {
        var target = this.target;

        return target;
    }

    public bool IsMatch()
    {
        var isMatch = this.isMatch;

        return isMatch;
    }

    public string GetPath()
    {
        var path = this.path;

        return path;
    }

    private static bool Matches(Plugin_AbstractData pluginData, DocumentInfo documentInfo)
    {
        var pluginName = SystemHelpers.StripSuffix(pluginData.Name);
        var authorName = SystemHelpers.StripSuffix(documentInfo.GetAuthor());
        pluginName = SystemHelpers.SanitizeFileName(pluginName);
        authorName = SystemHelpers.SanitizeFileName(authorName);

        var section = (object)pluginData as ProjectSection;
        // Non-section plugins, and sections without a label, need exact equality of the normalized
        // names.
        if (section == null)
        {
            return authorName == pluginName;
        }

        if (string.IsNullOrEmpty(section.Label))
        {
            return authorName == pluginName;
        }

        // The label is sanitized but not passed through StripSuffix, unlike both names.
        var label = SystemHelpers.SanitizeFileName(section.Label);
        var combinations = StringPairs.BuildCombinations(pluginName, label);
        return combinations.Contains(authorName);
    }
}
