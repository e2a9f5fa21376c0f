using Calbedex.Plugins.Core.Client.Shared.Interfaces;
using System;

internal sealed class KeyParser : StringValueConverter<Nullable<LongId>>
{
    internal override Nullable<LongId> ParseValue(string value)
    {
        return LongId.ParseNullable(value);
    }
}
