using System.Windows.Media;

/// <summary>
/// Images of the wizard windows, read by resource name from the program's embedded resources
/// (IconCache.DecodeImage: null, and a log entry, when the program holds no such image).
/// </summary>
internal static class ImageLoader
{
	public static ImageSource Load(string name)
	{
		return IconCache.DecodeImage(name);
	}

	public static ImageSource GetFolderIcon()
	{
		return Load("images/folder.png");
	}
}
