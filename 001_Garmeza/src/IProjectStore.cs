/*
 * Project document store: it lists documents, sets the page size, tests selection criteria,
 * submits long ids for a SubmitState, and reads export records by path or by id.
 */
using System.Collections.Generic;
using System.Web;

using Calbedex.Plugins.Core.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;

public interface IProjectStore
{
	System.Collections.Generic.List<Document> GetDocuments();
	void SetPageSize(int pageSize);
	bool Matches(SelectionCriteria criteria);
	SubmitState Submit(System.Collections.Generic.List<long> ids);
	System.Collections.Generic.List<ExportRecord> GetExportRecords(string path);
	ExportRecord GetExportRecord(string id);
}
