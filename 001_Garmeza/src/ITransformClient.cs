/*
 * Sends an ErrorReport and gets an ErrorReport back, either as a blocking call or as a Task that
 * also takes a CancellationToken.
 */
using System.Threading.Tasks;
using System.Web;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal interface ITransformClient
{
	ErrorReport ProcessRequest(ErrorReport report);
	System.Threading.Tasks.Task<ErrorReport> ProcessRequestAsync(ErrorReport report, System.Threading.CancellationToken cancellationToken);
}
