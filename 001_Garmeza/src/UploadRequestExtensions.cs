/*
 * Turns a ModelImportInfo into a DrawingSet for upload.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class UploadRequestExtensions
{
	internal static DrawingSet ToUploadRequest(this ModelImportInfo self)
	{
		// A null source yields null instead of throwing.
		bool flag = self == null;
		DrawingSet result;
		if (flag)
		{
			result = null;
		}
		else
		{
			// The columns are split by ID. list holds drawing-only IDs, list2 model-only IDs, and
			// list3 drawing columns whose ID also appears in model metadata. For example, drawing
			// {1,2} and model {2,3} give list {1}, list2 {3} and list3 {2}.
			List<ColumnDescriptor> list = self.DrawingMetadata.Where((ColumnDescriptor drawing) => self.ModelMetadata.All((ColumnDescriptor model) => model.ID != drawing.ID)).ToList<ColumnDescriptor>();
			List<ColumnDescriptor> list2 = self.ModelMetadata.Where((ColumnDescriptor model) => self.DrawingMetadata.All((ColumnDescriptor drawing) => drawing.ID != model.ID)).ToList<ColumnDescriptor>();
			List<ColumnDescriptor> list3 = self.DrawingMetadata.Where((ColumnDescriptor drawing) => self.ModelMetadata.Any((ColumnDescriptor model) => model.ID == drawing.ID)).ToList<ColumnDescriptor>();
			// The ItemFactory2.czv flags are (true,false) for drawing-only, (false,true) for
			// model-only and (true,true) for shared columns. Output order is drawing-only, then
			// model-only, then shared, which for the example is 1, 3, 2.
			List<IProjectEntry> inputFields = list.ConvertAll<IProjectEntry>((ColumnDescriptor item) => ItemFactory2.czv(item, true, false)).Concat(list2.ConvertAll<IProjectEntry>((ColumnDescriptor item) => ItemFactory2.czv(item, false, true))).Concat(list3.ConvertAll<IProjectEntry>((ColumnDescriptor item) => ItemFactory2.czv(item, true, true))).ToList<IProjectEntry>();
			DrawingSet drawingSet = new DrawingSet();
			drawingSet.SetIsActive(self.StatusRequired);
			drawingSet.SetItems(inputFields);
			// The ?. operator passes null to SetMarkers when Files is null.
			drawingSet.SetMarkers(self.Files?.ConvertAll<ProjectRecord>(new Converter<DrawingPackageInfo, ProjectRecord>(FileMapper.ked)));
			result = drawingSet;
		}
		return result;
	}
}
