/*
 * Writes an RPC type export for a service client type to a file under the given directory, or the
 * current directory when none is given. A throwaway client instance supplies the namespace that
 * the path rewriter uses as its origin. Any existing file is deleted before it is opened.
 */
using System.IO;

internal abstract class FileExporter
{
    public static void ExportToFile<ClientServiceType>(string rpcPath, string integrationName, string customDirectory)
        where ClientServiceType : ServiceClientBase, new()
    {
        var exchangeNamespace = new ClientServiceType().ClientServiceNamespace;
        if (customDirectory == null) customDirectory = Directory.GetCurrentDirectory();

        var rpcFilePath = Path.Combine(customDirectory, rpcPath);
        // OpenOrCreate does not truncate, so deleting first stops leftover bytes from an older,
        // longer file.
        if (File.Exists(rpcFilePath)) File.Delete(rpcFilePath);

        Directory.CreateDirectory(customDirectory);

        using (var rpcStream = File.Open(rpcFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite))
        {
            TypeListExporter.ExportTypes(rpcStream, typeof(ClientServiceType), integrationName, new PathRewriter { Origin = exchangeNamespace }, new RequestBuilderBase(), false);
            rpcStream.Flush();
        }
    }
}
