/*
 * Project item store: it reads items, models, flags, config, the root item and a snapshot, creates
 * and deletes items by LongId, and runs project-scoped calls for drawing sets, bounds, folder
 * export, query parameters and categories.
 */
using System.Collections.Generic;
using System.Web;

public interface IProjectRepository
{
	System.Collections.Generic.List<IPluginItem> GetItems();
	IPluginItem GetItem(LongId id);
	System.Collections.Generic.List<ItemModel> GetItemModels();
	IFlagsHolder GetFlags(long id);
	ConfigPayload GetConfig();
	IPluginItem GetRootItem();
	Snapshot GetSnapshot();

	/// <summary>
	/// CreateItem takes a parent LongId and a name and returns the new item's LongId; DeleteItem
	/// takes the same id type.
	/// </summary>
	LongId CreateItem(LongId parentId, string name);
	void DeleteItem(LongId id);
	/// <summary>
	/// Project-scoped calls take the project id as a raw long, while item calls use LongId.
	/// </summary>
	DrawingSet GetDrawingSet(long projectId, System.Collections.Generic.List<DrawingSetItem> items);
	BoundsCheckResult GetBounds(long projectId, System.Collections.Generic.List<BoundedItem> items);
	void ExportFolders(LongId id, SnapshotRoot root, System.Collections.Generic.List<BuildingModelSource> sources, long projectId);
	QueryParameters BuildQuery(LongId id, System.Collections.Generic.List<ValueHolder> values);
	Category GetCategory(LongId id, System.Collections.Generic.List<long> ids);
}
