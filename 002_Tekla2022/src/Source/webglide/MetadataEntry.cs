using System;

/// <summary>
/// One metadata value of a model or file as the Calbedex service stores it:
/// the metadata field's id and its value as text, date or key/value pair.
/// </summary>
internal class MetadataEntry
{
    public long MetadataId { get; set; }

    public string StringValue { get; set; }

    public DateTime? DateValue { get; set; }

    public KeyValueEntry ListValue { get; set; }
}
