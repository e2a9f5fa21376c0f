/*
 * Turns an allocation summary into an upload file record. It copies the range and model ids and
 * the label, and converts each item into a metadata entry.
 */
using System;
using System.Collections.Generic;

internal static class UploadInfoMapping
{
    internal static UploadFileRecord ToUploadInfo(this AllocationSummary summary)
    {
        // A null summary maps to null instead of throwing.
        if (summary == null)
        {
            return null;
        }
        UploadFileRecord record = new UploadFileRecord();
        record.BuildingModelID = summary.RangeStart;
        record.BuildingModelBaseID = summary.RangeEnd;
        record.FolderID = summary.FirstModelId;
        record.UploadLogID = summary.LastModelId;
        record.Filename = summary.Label;
        UploadFileRecord record2 = record;
        List<FileEntry3> list = summary.GetItems();
        // A null item list stays null and does not become an empty list.
        record2.Properties = ((list == null) ? null : list.ConvertAll<MetadataEntry>(new Converter<FileEntry3, MetadataEntry>(MetadataValueMapper.ToMetadataValue)));
        return record;
    }
}
