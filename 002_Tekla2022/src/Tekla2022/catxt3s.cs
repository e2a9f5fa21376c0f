/*
 * Checks a FileItem against the disk: every listed file exists in its folder, file paths are
 * unique, every file has a size above zero, and the main file exists. The checks combine per-file
 * results with &= instead of returning early, so every file is visited and each missing file is
 * logged. The nested ValidationMessages class builds per-item message text from the item's Name
 * and sometimes its Folder.
 */
using System.Linq;

internal sealed class PackageValidator : EntityValidator2<FileItem>
{
	[System.Serializable]
	private sealed class ValidationMessages
	{
		public static readonly ValidationMessages Instance = new ValidationMessages();

		public static System.Func<FileItem, string> GetDisplayName;

		public static System.Func<FileItem, string> GetDescription;

		public static System.Predicate<LinkedFile> HasEntries;

		public static System.Func<System.Collections.Generic.List<LinkedFile>, bool> AnyEntries;

		public static System.Func<FileItem, string> GetVersion;

		public static System.Func<LinkedFile, bool> IsActive;

		public static System.Func<FileItem, string> GetAuthor;

		public static System.Func<FileItem, string> GetLicense;

		public static System.Func<FileItem, string> GetFolder;

		public static System.Func<FileItem, string> GetUrl;

		public static System.Func<FileItem, string> GetHash;

		public static System.Func<FileItem, string> GetSize;

		public static System.Func<LinkedFile, string> GetEntryName;

		internal string ErrorMessage(FileItem ett)
		{
			return StringPool.GetString(744381326) + ett.Name + StringPool.GetString(744367717);
		}

		internal string WarningMessage(FileItem ett)
		{
			return StringPool.GetString(744381326) + ett.Name + StringPool.GetString(744367748);
		}

		/// <summary>
		/// Returns true as soon as one entry has UseFileNameOnly set; an empty list gives false.
		/// </summary>
		internal bool AnyMissing(System.Collections.Generic.List<LinkedFile> r)
		{
			return r.Exists(IsEntryValid);
		}

		internal bool IsEntryValid(LinkedFile m)
		{
			return m.UseFileNameOnly;
		}

		internal string MissingMessage(FileItem ett)
		{
			return StringPool.GetString(744381326) + ett.Name + StringPool.GetString(744367787);
		}

		internal bool HasName(LinkedFile m)
		{
			// True when FilePath is neither null nor empty.
			return !string.IsNullOrEmpty(m.FilePath);
		}

		internal string SizeMessage(FileItem ett)
		{
			return StringPool.GetString(744381326) + ett.Name + StringPool.GetString(744367865);
		}

		internal string PathMessage(FileItem ett)
		{
			return StringPool.GetString(744381326) + ett.Name + StringPool.GetString(744367874) + ett.Folder;
		}

		internal string FullMessage(FileItem ett)
		{
			// string.Concat treats null array elements as empty, so a null Name or Folder leaves a
			// gap instead of throwing.
			string[] obj = new string[5]
			{
				StringPool.GetString(744381326),
				null,
				null,
				null,
				null
			};
			FileItem item = ett;
			obj[1] = item.Name;
			obj[2] = StringPool.GetString(744367948);
			FileItem item2 = ett;
			obj[3] = item2.Folder;
			obj[4] = StringPool.GetString(744368026);
			return string.Concat(obj);
		}

		internal string EmptyMessage(FileItem ett)
		{
			return StringPool.GetString(744381326) + ett.Name + StringPool.GetString(744368000);
		}

		internal string DuplicateMessage(FileItem ett)
		{
			return StringPool.GetString(744381326) + ett.Name + StringPool.GetString(744368076);
		}

		internal string InvalidMessage(FileItem ett)
		{
			return StringPool.GetString(744381326) + ett.Name + StringPool.GetString(744368112);
		}
	}

	private bool AllFilesExist(System.Collections.Generic.List<LinkedFile> files, string dir)
	{
		// An empty list returns true. Each missing file logs a fatal message with its path and
		// directory, and the loop continues.
		LinkedFile file = null;
		bool flag = true;
		foreach (LinkedFile current in files)
		{
			file = current;
			bool exists = FileExistsIn(dir, file.FilePath);
			if (!exists)
			{
				Logger.LogFatal(StringPool.GetString(744367191) + file.FilePath + StringPool.GetString(744367208) + dir, null);
			}
			flag &= exists;
		}
		return flag;
	}

	private bool FileExistsIn(string dir, string file)
	{
		// A missing directory returns false without probing the file. If file is a rooted path,
		// Path.Combine returns it unchanged, so dir then only has to exist.
		if (!System.IO.Directory.Exists(dir))
		{
			return false;
		}
		return System.IO.File.Exists(System.IO.Path.Combine(dir, file));
	}

	/// <summary>
	/// An empty list gives true. The comparison is exact and case-sensitive: for "a.txt", "A.txt",
	/// "a.txt", the third entry makes the result false. The scan goes on after the first duplicate
	/// and grows quadratically with the list.
	/// </summary>
	private bool HasUniqueFiles(System.Collections.Generic.List<LinkedFile> files)
	{
		bool flag = true;
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
		System.Collections.Generic.IEnumerator<string> enumerator = files.Select((LinkedFile p) => p.FilePath).GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				string current = enumerator.Current;
				flag = !list.Contains(current) && flag;
				list.Add(current);
			}
		}
		finally
		{
			if (enumerator != null)
			{
				enumerator.Dispose();
			}
		}
		return flag;
	}

	private bool AllFilesNonEmpty(System.Collections.Generic.List<LinkedFile> files, string dir)
	{
		LinkedFile file = null;
		bool flag = true;
		foreach (LinkedFile current in files)
		{
			file = current;
			string path = System.IO.Path.Combine(dir, file.FilePath);
			// Every file is checked even after one fails, and the result is true only when every
			// reported size is greater than zero.
			flag &= SystemHelpers.GetFileSize(path) > 0;
		}
		return flag;
	}

	private bool CheckFilesExist(FileItem vaktdata)
	{
		return AllFilesExist(vaktdata.Files, vaktdata.Folder);
	}

	private bool CheckFilesNotEmpty(FileItem vaktdata)
	{
		return AllFilesNonEmpty(vaktdata.Files, vaktdata.Folder);
	}

	private bool CheckMainFileExists(FileItem vaktdata)
	{
		// The main file name is resolved against the item's Folder by the same rule as the listed
		// files.
		return FileExistsIn(vaktdata.Folder, vaktdata.MainFile);
	}
}
