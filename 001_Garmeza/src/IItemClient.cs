/*
 * Client for a project's SiteRightRequest items: it reads them, writes them in bulk, looks them up
 * by id and looks up the project's shard. Each operation has a blocking form and a Task form, and
 * the Task form's extra CancellationToken is the only difference in parameters.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal interface IItemClient
{
	/// <summary>
	/// skip and take are nullable, so a call can leave either out by passing null.
	/// </summary>
	System.Collections.Generic.ICollection<SiteRightRequest> GetItems(string projectId, System.Nullable<int> skip, System.Nullable<int> take);
	System.Threading.Tasks.Task<System.Collections.Generic.ICollection<SiteRightRequest>> GetItemsAsync(string projectId, System.Nullable<int> skip, System.Nullable<int> take, System.Threading.CancellationToken cancellationToken);
	/// <summary>
	/// Writes take any IEnumerable of items plus a nullable replace flag, and return a collection
	/// of items.
	/// </summary>
	System.Collections.Generic.ICollection<SiteRightRequest> SetItems(string projectId, System.Collections.Generic.IEnumerable<SiteRightRequest> items, System.Nullable<bool> replace);
	System.Threading.Tasks.Task<System.Collections.Generic.ICollection<SiteRightRequest>> SetItemsAsync(string projectId, System.Collections.Generic.IEnumerable<SiteRightRequest> items, System.Nullable<bool> replace, System.Threading.CancellationToken cancellationToken);
	/// <summary>
	/// Fetches items by a sequence of string ids, separately from the skip and take form of
	/// GetItems.
	/// </summary>
	System.Collections.Generic.ICollection<SiteRightRequest> GetItemsByIds(string projectId, System.Collections.Generic.IEnumerable<string> ids);
	System.Threading.Tasks.Task<System.Collections.Generic.ICollection<SiteRightRequest>> GetItemsByIdsAsync(string projectId, System.Collections.Generic.IEnumerable<string> ids, System.Threading.CancellationToken cancellationToken);
	ShardInfo GetShardInfo(string projectId);
	System.Threading.Tasks.Task<ShardInfo> GetShardInfoAsync(string projectId, System.Threading.CancellationToken cancellationToken);
}
