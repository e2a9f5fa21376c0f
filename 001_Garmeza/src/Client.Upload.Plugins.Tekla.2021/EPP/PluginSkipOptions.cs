/*
 * Describes a writable named item with an empty alias list. It reports itself as its own parent.
 * Its source is a composite choice between itself and a new ChildNode.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using Newtonsoft.Json;

internal sealed class UploadRuleSet : NamedItem
{
    public sealed override string Name() => ResourceStrings.LookupString(-337299533);

    public sealed override System.Collections.Generic.IReadOnlyList<string> Aliases() => 
        new System.Collections.Generic.List<string>();

    public sealed override IVersionKey GetParent() => this;

    /// <summary>
    /// Each call builds a new array, ChildNode and CompositeChoice, so no two calls return the same
    /// object.
    /// </summary>
    public sealed override IVersionKey Source()
    {
        var items = new IVersionKey[]
        {
            this,
            new ChildNode()
        };

        return new CompositeChoice(items);
    }

    public sealed override bool IsReadOnly() => false;
}
