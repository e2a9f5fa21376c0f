/*
 * Writes a type graph of a remote service client type to a file. The type is instantiated only to
 * read its namespace, which becomes the expander's display text.
 */
using System.IO;

internal abstract class ServiceExporter
{
	public static void WriteServiceFile<ClientServiceType>(string fileName, string title, string directory) where ClientServiceType : RemoteServiceClient, new()
	{
		string clientServiceNamespace = new ClientServiceType().ClientServiceNamespace;
		if (directory == null)
		{
			directory = Directory.GetCurrentDirectory();
		}
		string path = Path.Combine(directory, fileName);
		// Deleting first matters because OpenOrCreate does not truncate, so a shorter graph would
		// otherwise keep the old file's tail.
		if (File.Exists(path))
		{
			File.Delete(path);
		}
		Directory.CreateDirectory(directory);
		using (FileStream fileStream = File.Open(path, FileMode.OpenOrCreate, FileAccess.ReadWrite))
		{
			TypeGraphWriter.WriteTypeGraph(fileStream, typeof(ClientServiceType), title, new ReferenceExpander
			{
				DisplayText = clientServiceNamespace
			}, new beh(), false);
			fileStream.Flush();
		}
	}
}
