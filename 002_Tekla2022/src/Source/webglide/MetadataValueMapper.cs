/// <summary>
/// Converts between FileEntry3 and MetadataEntry in both directions. The modified date pairs with
/// DateValue, metadata with ListValue, folder ID with MetadataId, and GUID with StringValue. A null
/// input gives null.
/// </summary>
internal static class MetadataValueMapper
{
    internal static MetadataEntry ToMetadataValue(this FileEntry3 value)
    {
        if (value == null)
        {
            return null;
        }

        var result = new MetadataEntry();
        result.DateValue = value.GetModified();
        result.ListValue = KeyValueExtensions.ToKeyValueNode(value.GetMetadata());
        result.MetadataId = value.GetFolderId();
        result.StringValue = value.GetGuid();

        return result;
    }

    /// <summary>
    /// The result is built as a FileEntry3 but returned through the IUserProfile interface.
    /// </summary>
    internal static IUserProfile ToDto(this MetadataEntry cosmosValue)
    {
        if (cosmosValue == null)
        {
            return null;
        }

        var result = new FileEntry3();
        result.SetModified(cosmosValue.DateValue);
        result.SetMetadata(KeyValueExtensions.ToStringPair(cosmosValue.ListValue));
        result.SetFolderId(cosmosValue.MetadataId);
        result.SetGuid(cosmosValue.StringValue);

        return result;
    }
}
