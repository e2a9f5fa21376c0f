using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Path helpers relative to the executing assembly.
/// </summary>
internal static class AssemblyPaths
{
    /// <summary>
    /// Resolves a relative path against the folder of the executing assembly.
    /// </summary>
    public static string ResolvePathFromAssembly(string relativePath)
    {
        Uri codeBase = new Uri(Assembly.GetExecutingAssembly().CodeBase);
        string directory = Path.GetDirectoryName(Uri.UnescapeDataString(codeBase.AbsolutePath));
        relativePath = StringPool.GetString(744360138) + relativePath;
        return Path.GetFullPath(Path.Combine(directory, relativePath));
    }

    /// <summary>
    /// Returns the common leading directory of both paths, ending with a separator,
    /// or an empty string when there is none.
    /// </summary>
    public static string GetCommonDirectory(string first, string second)
    {
        string[] firstParts = first.Split(new char[] { Path.DirectorySeparatorChar });
        string[] secondParts = second.Split(new char[] { Path.DirectorySeparatorChar });
        int max = Math.Min(firstParts.Length, secondParts.Length);
        int count = 0;
        while (count < max && firstParts[count] == secondParts[count])
        {
            count++;
        }
        string common = string.Join(Path.DirectorySeparatorChar.ToString(), firstParts, 0, count);
        if (!string.IsNullOrEmpty(common))
        {
            common = common + Path.DirectorySeparatorChar.ToString();
        }
        return common;
    }

    /// <summary>
    /// Looks for the given file or folder starting at the assembly folder
    /// and walking up through its parents.
    /// </summary>
    public static string FindUpwardPath(string name)
    {
        Uri location = new Uri(Assembly.GetExecutingAssembly().Location);
        string directory = Path.GetDirectoryName(Uri.UnescapeDataString(location.AbsolutePath));
        while (!string.IsNullOrEmpty(directory))
        {
            string candidate = Path.Combine(directory, name);
            if (Directory.Exists(candidate) || File.Exists(candidate))
            {
                return candidate;
            }
            directory = Directory.GetParent(directory)?.FullName;
        }
        return string.Empty;
    }

    /// <summary>
    /// Deserializes an XML file located relative to the assembly.
    /// </summary>
    public static T LoadXml<T>(string relativePath)
    {
        string path = ResolvePathFromAssembly(relativePath);
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        XmlReaderSettings settings = new XmlReaderSettings
        {
            DtdProcessing = DtdProcessing.Ignore,
            XmlResolver = null
        };
        using (Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
        using (XmlReader reader = XmlReader.Create(stream, settings))
        {
            return (T)serializer.Deserialize(reader);
        }
    }
}
