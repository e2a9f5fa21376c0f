/// <summary>
/// FromSource copies getters of ExportRecord2 into a new Record. The source title feeds both the
/// name and the tag, and the status becomes the title. The priority is computed from the path, and
/// enabled keeps its default of false.
/// </summary>
public sealed class Record : RecordBase
{
	private string title;

	private bool enabled;

	public static Record FromSource(ExportRecord2 source)
	{
		Record record = new Record();
		record.SetCode(source.GetCode());
		record.SetVersion(source.GetProjectId());
		record.SetName(source.GetTitle());
		record.SetCreatedAt(source.GetCreatedAt());
		record.SetCategory(source.GetDescription());
		record.SetKind(source.GetPath());
		record.SetDetail(source.GetAuthor());
		record.SetTitle(source.GetStatus());
		record.SetTag(source.GetTitle());
		record.SetPriority(DocumentBase.ComputePriority(source.GetPath()));
		return record;
	}

	public string GetTitle()
	{
		return title;
	}

	public void SetTitle(string value)
	{
		title = value;
	}

	public bool IsEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}
}
