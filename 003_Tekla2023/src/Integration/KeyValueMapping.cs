using Calbedex.Plugins.Core.Client.Shared.Models;

/// <summary>
/// Extension methods that convert between ListSelection and KeyValueStringString by copying Key and
/// Value. A null input gives null in either direction.
/// </summary>
internal static class KeyValueMapping
{
    internal static KeyValueStringString? ToKeyValue(this ListSelection arg)
    {
        if (arg == null)
        {
            return null;
        }

        var key = arg.Key;
        // The null-forgiving mark passes Key through unchanged even when it is null.
        return new KeyValueStringString(key!,
                                        arg.Value);
    }

    internal static ListSelection FromKeyValue(this KeyValueStringString arg)
    {
        if (arg == null)
        {
            return null;
        }

        var result = new ListSelection();
        result.Key = arg.Key;
        result.Value = arg.Value;
        return result;
    }
}
