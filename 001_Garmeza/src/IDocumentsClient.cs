/*
 * Client for a project's ObjectReference list: it reads references, writes a set of them and looks
 * up the project's shard. Each operation comes as a blocking call and as a Task form that also
 * takes a CancellationToken, and the two forms otherwise share their parameters.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal interface IDocumentsClient
{
	/// <summary>
	/// skip and take are nullable ints, so either may be passed as null; both forms return a
	/// collection of references.
	/// </summary>
	System.Collections.Generic.ICollection<ObjectReference> GetReferences(string projectId, System.Nullable<int> skip, System.Nullable<int> take);
	System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ObjectReference>> GetReferencesAsync(string projectId, System.Nullable<int> skip, System.Nullable<int> take, System.Threading.CancellationToken cancellationToken);
	/// <summary>
	/// Writes accept any IEnumerable of references and a nullable replace flag, and return a
	/// collection of ObjectReference.
	/// </summary>
	System.Collections.Generic.ICollection<ObjectReference> SetReferences(string projectId, System.Collections.Generic.IEnumerable<ObjectReference> references, System.Nullable<bool> replace);
	System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ObjectReference>> SetReferencesAsync(string projectId, System.Collections.Generic.IEnumerable<ObjectReference> references, System.Nullable<bool> replace, System.Threading.CancellationToken cancellationToken);
	ShardInfo GetShardInfo(string projectId);
	System.Threading.Tasks.Task<ShardInfo> GetShardInfoAsync(string projectId, System.Threading.CancellationToken cancellationToken);
}
