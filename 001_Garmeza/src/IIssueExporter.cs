/*
 * Builds a SchemaBuilder from report rows and member arguments, using a PathRewriter and a depth
 * value.
 */
using System.Collections.Generic;
using System.Web;

internal interface IIssueExporter
{
	SchemaBuilder BuildSchema(PathRewriter rewriter, System.Collections.Generic.List<ReportRow> rows, System.Collections.Generic.List<MemberArgument> arguments, int depth);
}
