/*
 * Checks names for control characters and derives base names or swapped extensions through
 * System.IO.Path.
 */
using System.IO;
using System.Linq;

#nullable disable
internal static class FileNameHelper
{
  public static bool TryFindControlChar(string name, out char? controlChar)
  {
    // Yields the first control character found; an empty name gives false with a null char.
    if (name.Any<char>(new System.Func<char, bool>(char.IsControl)))
    {
      controlChar = new char?(name.First<char>(new System.Func<char, bool>(char.IsControl)));
      return true;
    }
    controlChar = new char?();
    return false;
  }

  public static bool ContainsControlChar(string name)
  {
    char? controlChar;
    return FileNameHelper.TryFindControlChar(name, out controlChar);
  }

  public static string GetBaseName(string fileName)
  {
    string path = fileName;
    if (System.IO.Path.HasExtension(fileName))
    {
      int dotIndex = fileName.LastIndexOf('.');
      if (fileName.Length <= dotIndex || fileName[dotIndex + 1] != ' ')
        path = System.IO.Path.GetFileNameWithoutExtension(fileName);
    }
    return path;
  }

  public static string ReplaceExtension(string path, string extension) => System.IO.Path.ChangeExtension(path, extension);
}
