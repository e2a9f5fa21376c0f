/// <summary>
/// Window type whose helper builds a MeasurementRecord with fixed title and description strings
/// plus the given count and index.
/// </summary>
public sealed class ProgressReporter2 : Login.WebViewWindow
{
	private static MeasurementRecord CreateRecord(int count, int index)
	{
		MeasurementRecord record = new MeasurementRecord();
		record.Title = StringPool.GetString(744488903);
		record.Count = count;
		record.Index = index;
		record.Description = StringPool.GetString(744488943);
		return record;
	}
}
