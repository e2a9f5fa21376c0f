/*
 * Writes the type graph of a command set to a file, using the set's own namespace as the reference
 * URL.
 */
using System.IO;

internal abstract class CommandFileWriter
{
    public static void WriteCommands<CommandsType>(string fileName, string name, string directory) where CommandsType : ServiceCommands, new()
    {
        string commandsNamespace = new CommandsType().CommandsNamespace;
        // A null directory means the current working directory.
        if (directory == null)
        {
            directory = Directory.GetCurrentDirectory();
        }

        string path = Path.Combine(directory, fileName);
        // Deleting first means OpenOrCreate starts from an empty file, so no trailing bytes of a
        // longer old file remain.
        if (File.Exists(path))
        {
            File.Delete(path);
        }

        Directory.CreateDirectory(directory);
        using (FileStream stream = File.Open(path, FileMode.OpenOrCreate, FileAccess.ReadWrite))
        {
            TypeGraphWriter.WriteTypeGraph(stream, typeof(CommandsType), name, new ReferenceExpander { Url = commandsNamespace, IsOpen = true }, new ReportFactory(), true);
            stream.Flush();
        }
    }
}
