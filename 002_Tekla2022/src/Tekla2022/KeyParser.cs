/*
 * Converts string values into nullable LongId keys by delegating to LongId.ParseOrNull.
 */
using System;

internal sealed class KeyParser : StringValueConverter<Nullable<LongId>>
{
    internal override Nullable<LongId> ParseValue(string value)
    {
        return LongId.ParseOrNull(value);
    }
}
