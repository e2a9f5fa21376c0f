using System.IO;
using System.IO.Compression;

internal static class PackageBuilder
{
	public static void GenerateCommands<
		CommandsType>(
		string typeName,
		string targetPath)
		where CommandsType : ServiceCommands, new()
	{
		var instance =
			new CommandsType();

		GenerateAndMove<CommandsType>(
			typeName,
			new ProjectModelFactory(),
			targetPath,
			instance.
			CommandsNamespace,
			null);
	}

	public static void GenerateClientServices<
		ClientServiceType>(
		string typeName,
		string targetPath)
		where ClientServiceType : ServiceClientBase, new()
	{
		var instance =
			new ClientServiceType();

		GenerateAndMove<ClientServiceType>(
			typeName,
			new RequestBuilderBase(),
			targetPath,
			null,
			instance.
			ClientServiceNamespace);
	}

	private static void GenerateAndMove<
		TypeToGenerate>(
		string typeName,
		IIssueExporter languageProvider,
		string targetPath,
		string? model,
		string? modelProperties)
	{
		// Preparation of target path for the archive by creating a temp
		// folder and deleting the old created archive file if it exists
		var outputPath =
			Path.Combine(
				Directory.
					GetCurrentDirectory(),
				ResourceStrings.LookupString(-337270733)
			);

		Directory.CreateDirectory(
			outputPath);

		var archivePath =
			Path.Combine(
				outputPath,
				typeName + ResourceStrings.LookupString(-337270750)
			);

		// Delete archive if it exists so that its
		// content can be overwritten / replaced
		if (File.Exists(
			archivePath))
		{
			File.Delete(
				archivePath);
		}

		if (targetPath ==
			null)
		{
			targetPath =
				Directory.GetCurrentDirectory();
		}

		Directory.CreateDirectory(
			targetPath);

		using (
			var fileStream =
				File.Open(
					archivePath,
					FileMode
						.OpenOrCreate,
					FileAccess
						.ReadWrite))
		{
			var generationOptions =
				new PathRewriter
				{
					Target = model,
					Origin = modelProperties,
					IsTrusted = true
				};
			TypeListExporter.ExportTypes(
				fileStream,
				typeof(TypeToGenerate),
				typeName,
				generationOptions,
				languageProvider,
				true);
			fileStream.Flush();
		}

		// Unpacking of the archive and move
		// it to the final target path
		{
			var zip =
				ZipFile.OpenRead(
					archivePath);
			foreach (var file in
				zip.Entries)
			{
				var innerPath =
					Path.Combine(
						targetPath,
						file.FullName);
				Directory.
					CreateDirectory(
						Path.GetDirectoryName(
							innerPath));
				file.ExtractToFile(
					innerPath,
					true);
			}

			zip.Dispose();

			File.Delete(
				archivePath);
		}
	}
}
