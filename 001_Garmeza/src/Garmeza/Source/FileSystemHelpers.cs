using System;
using System.IO;

internal sealed class FileSystemHelpers
{
    public static string JoinPath(string[] parts)
    {
        return string.Join(ResourceStrings.LookupString(-337368036), parts);
    }

    public static void DeleteFile(string path)
    {
        FileInfo info = new FileInfo(path);
        if (info.Exists)
            info.Delete();
    }

    public static string EnsureAppDataFolder()
    {
        string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create);
        string folder = JoinPath(new string[] { appData, ResourceStrings.LookupString(-337364232), ResourceStrings.LookupString(-337269305) });
        if (!FolderExists(folder))
            CreateFolder(folder);

        return folder;
    }

    private static bool FolderExists(string path)
    {
        return Directory.Exists(path);
    }

    public static DirectoryInfo CreateFolder(string path)
    {
        return Directory.CreateDirectory(path);
    }
}
