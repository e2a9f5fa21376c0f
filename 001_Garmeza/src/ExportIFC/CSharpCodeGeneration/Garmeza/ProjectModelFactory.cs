using System.Collections.Generic;

/// <summary>
/// Chooses the generator of the script side of command classes (PackageBuilder.GenerateCommands):
/// the commands and their arguments become a SourceGenerator; client services use RequestBuilderBase instead.
/// </summary>
internal sealed class ProjectModelFactory : IIssueExporter
{
	public SchemaBuilder BuildSchema(PathRewriter rewriter, List<ReportRow> rows, List<MemberArgument> arguments, int depth)
	{
		return new SourceGenerator(rewriter, rows, arguments);
	}
}
