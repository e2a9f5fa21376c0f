/*
 * Captures one component's data for a comment session when it is constructed, wrapping the control
 * state as package options. Key, Repository, Source and Options stay fixed afterwards, while
 * Timestamp and Title can be reassigned. Snapshot stays unset until ApplySnapshot stores a result
 * interval.
 */
using Tekla.Structures;
using Tekla.Structures.Datatype;

public class CommentSession
{
    private long timestamp;

    private string title;

    private readonly string key;

    private PackageFile options;

    /// <summary>
    /// The constructor never assigns this, so it holds its default until ApplySnapshot runs.
    /// </summary>
    private TimeInterval snapshot;

    private readonly ItemCollection repository;

    private readonly SnapshotInfo source;

    public CommentSession(ComponentInfo app, ExportPackage controlState)
    {
        SetOptions(new PackageFile(controlState));
        // Timestamp holds the value from GetBuildingModelId, not a clock reading.
        Timestamp = app.GetBuildingModelId();
        Title = app.Title;
        key = app.GetNativeGuid();
        repository = app.Tags;
        source = app.GetSnapshot();
    }

    public long Timestamp
    {
        get
        {
            return timestamp;
        }

        set => timestamp = value;
    }

    public string Title
    {
        get
        {
            return title;
        }

        set => title = value;
    }

    public string Key => key;

    public PackageFile GetOptions() => options;

    private void SetOptions(PackageFile controlState) => options = controlState;

    public TimeInterval Snapshot
    {
        get
        {
            return snapshot;
        }

        private set => snapshot = value;
    }

    public ItemCollection Repository => repository;

    public SnapshotInfo Source => source;

    /// <summary>
    /// Replaces any earlier snapshot; this is the only way to set Snapshot from outside the class.
    /// </summary>
    public void ApplySnapshot(TimeInterval consolidatedResultState)
    {
        Snapshot = consolidatedResultState;
    }
}
