using System;

/// <summary>
/// A collection of extension methods. 
/// </summary>
internal static class ValueMappingExtensions
{
    /// <summary>
    /// Convert a MetadataValue into a ProjectRecord2. 
    /// </summary>
    internal static IRecordStamp ToRecord(this MetadataValue data)
    {
        if (data == null) return null;
        var record = new ProjectRecord2();
        record.SetModifiedDate(data.DateValue);
        record.SetOwner(ModelExtensions.ToKeyValue(data.ListValue));
        record.SetId(data.MetadataId);
        record.SetTitle(data.StringValue);
        return record;
    }
    /// <summary>
    /// Convert a ProjectRecord2 into a MetadataValue.
    /// </summary>
    internal static MetadataValue ToWireValue(this ProjectRecord2 data)
    {
        if (data == null) return null;
        return new MetadataValue
        {
            DateValue = data.GetModifiedDate(),
            ListValue = ModelExtensions.FromKeyValue(data.GetOwner()),
            MetadataId = data.GetId(),
            StringValue = data.GetTitle()
        };
    }
}
