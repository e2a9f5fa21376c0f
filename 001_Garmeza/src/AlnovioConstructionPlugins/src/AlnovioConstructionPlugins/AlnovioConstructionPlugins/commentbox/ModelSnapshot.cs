/*
 * Converts an ElementGroup into share data at construction. Each item becomes a
 * BuildingModelSource, and the group's source becomes a SnapshotRoot with download, print and
 * overwrite turned off, or null when there is no source.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class ModelSnapshot
{
    private readonly SnapshotRoot _root;

    private readonly List<BuildingModelSource> _items;

    public ModelSnapshot(ElementGroup group)
    {
        // Items are converted once here into a new list.
        _items = group.GetItems().Select((ExportSession item) => ToSource(item)).ToList();
        _root = ToRoot(group.GetSource());
    }

    public SnapshotRoot Root
    {
        get
        {
            return _root;
        }
    }

    public List<BuildingModelSource> Items
    {
        get
        {
            return _items;
        }
    }

    private static SnapshotRoot ToRoot(SettingsProvider settings)
    {
        if (settings == null)
        {
            return null;
        }
        SnapshotRoot root = new SnapshotRoot();
        root.Details = ToSource(settings);
        root.CanDownload(false);
        root.CanPrint(false);
        root.CanOverwrite(false);
        return root;
    }

    private static BuildingModelSource ToSource(CommentSession session)
    {
        BuildingModelSource source = new BuildingModelSource
        {
            BuildingModelId = session.Snapshot.BuildingModelId,
            BuildingModelBaseId = session.Snapshot.BuildingModelBaseId
        };
        // Missing keys become 0. GetMinKey fills FolderId and GetMaxKey fills UploadLogId.
        source.FolderId = session.Source.GetMinKey().GetValueOrDefault();
        source.UploadLogId = session.Source.GetMaxKey().GetValueOrDefault();
        source.Filename = session.Source.GetLabel();
        source.SetProperties(session.Source.GetItems());
        return source;
    }
}
