/*
 * Looks up a project's ShardInfo by project id, either as a blocking call or as a Task that also
 * takes a CancellationToken.
 */
using System.Threading.Tasks;
using System.Web;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal interface ICadClient
{
	ShardInfo GetShardInfo(string projectId);
	System.Threading.Tasks.Task<ShardInfo> GetShardInfoAsync(string projectId, System.Threading.CancellationToken cancellationToken);
}
