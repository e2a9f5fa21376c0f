/*
 * Finds the model's selected base point and source file details when a session loads. It picks the
 * first listed base point whose name equals the name of the value taken from the file collection.
 * It then reads the path and sort order from the first results entry of model kind.
 */
using System;
using System.Collections.Generic;
using Tekla.Structures.Model;

public sealed class BasePointSettings : UploadSession
{
	public static readonly int Marker = -1324232523;

	public Nullable<int> SourceId;

	public string Label;

	public bool IsMarked;

	public BasePoint SelectedBasePoint;

	public Dictionary<string, LayerInfo> Entries = new Dictionary<string, LayerInfo>();

	protected override void OnLoaded(FileCollection files, ITeklaHost host, DataClient client, ChunkInfo chunk, IVisibilityFlags flags)
	{
		IBoundedValue value = files.syp.jlw();
		string name = value.Name;
		foreach (BasePoint basePoint in ModelHelpers2.GetBasePointList())
		{
			if (basePoint != null && basePoint.Name.Equals(name))
			{
				SelectedBasePoint = basePoint;
				break;
			}
		}
		IfcFileEntry entry = Results.tbp.Find(item => item.AssetType == ResourceKind.Model);
		if (entry == null)
		{
			return;
		}
		Label = entry.GetSourcePath();
		SourceId = entry.GetSortOrder();
		// IsMarked is true only when the sort order equals Marker. If no model entry exists,
		// Label, SourceId and IsMarked keep their earlier values.
		IsMarked = entry.GetSortOrder() == Marker;
	}
}
