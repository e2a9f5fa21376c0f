/*
 * Runs an external conversion tool, located through a resource string, as a separate process and
 * returns what it produces. Each method quotes the input path and gets an output path inside a
 * fresh temporary workspace from CreateTempWorkspace. It then joins a command verb and its
 * arguments into one command line for CreateStartInfo and passes it to RunProcess with a timeout
 * and limit. RunConversion reads the single output file as bytes and always deletes the workspace.
 * The other methods delete the workspace only on failure; on success they wrap its directory in a
 * TempDirectoryReader that reads UTF-8.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;

internal sealed class ProcessRunner2 : ProcessRunner
{
	/// <summary>
	/// Tool location shared by every call, passed both to CreateStartInfo and to RunProcess.
	/// </summary>
	private static string ToolPath = ResourceStrings.LookupString(-337310830);

	/// <summary>
	/// Forwards a fixed timeout of 1200 and a limit of 2E+10, and passes preview as true, which
	/// selects the first command verb.
	/// </summary>
	public static byte[] ConvertToBytes(string inputPath)
	{
		inputPath = QuoteArgument(inputPath);
		return RunConversion(inputPath, true, 1200, 2E+10);
	}

	/// <summary>
	/// Same as ConvertToBytes, but preview is false, which picks the other command verb.
	/// </summary>
	public static byte[] ConvertToBytesHidden(string inputPath)
	{
		inputPath = QuoteArgument(inputPath);
		return RunConversion(inputPath, false, 1200, 2E+10);
	}

	public static byte[] RunConversion(string inputPath, bool preview, int timeout, double limit)
	{
		inputPath = QuoteArgument(inputPath);
		// outputPath names a file, and its parent directory is the workspace deleted in the
		// finally block.
		string outputPath = CreateTempWorkspace();
		try
		{
			ProcessStartInfo startInfo = ((!preview) ? CreateStartInfo(ResourceStrings.LookupString(-337310754) + inputPath + ResourceStrings.LookupString(-337367599) + QuoteArgument(outputPath), ToolPath, ResourceStrings.LookupString(-337310741)) : CreateStartInfo(ResourceStrings.LookupString(-337310722) + inputPath + ResourceStrings.LookupString(-337367599) + QuoteArgument(outputPath), ToolPath, ResourceStrings.LookupString(-337310741)));
			try
			{
				// Any exception from RunProcess is rethrown as a new Exception that keeps the
				// original as its inner exception.
				RunProcess(startInfo, timeout, limit, ToolPath);
			}
			catch (Exception ex)
			{
				throw new Exception(ResourceStrings.LookupString(-337310773), ex);
			}
			byte[] bytes = File.ReadAllBytes(outputPath);
			// An empty output file counts as a failure even when the process itself succeeded.
			if (bytes.Length == 0)
			{
				throw new Exception(ResourceStrings.LookupString(-337311191));
			}
			return bytes;
		}
		finally
		{
			try
			{
				// Runs on both success and failure. Deletion errors are swallowed so they never
				// replace the returned bytes or the exception already in flight.
				Directory.Delete(Path.GetDirectoryName(outputPath), recursive: true);
			}
			catch
			{
			}
		}
	}

	public static TempDirectoryReader ConvertToText(string inputPath, string target, bool option1, bool option2, int timeout, double limit)
	{
		inputPath = QuoteArgument(inputPath);
		target = QuoteArgument(target);
		string outputPath = CreateTempWorkspace();
		// target sits between the output path and the two flags. Booleans are passed as 1 or 0,
		// and the same resource string separates every argument after the verb.
		ProcessStartInfo startInfo = CreateStartInfo(ResourceStrings.LookupString(-337311228) + inputPath + ResourceStrings.LookupString(-337367599) + QuoteArgument(outputPath) + ResourceStrings.LookupString(-337367599) + target + ResourceStrings.LookupString(-337367599) + (option1 ? 1 : 0).ToString() + ResourceStrings.LookupString(-337367599) + (option2 ? 1 : 0).ToString(), ToolPath, ResourceStrings.LookupString(-337310741));
		try
		{
			RunProcess(startInfo, timeout, limit, ToolPath);
		}
		catch (Exception)
		{
			// On failure the workspace is removed and the original exception is rethrown with its
			// stack intact through throw;.
			try
			{
				Directory.Delete(Path.GetDirectoryName(outputPath), recursive: true);
			}
			catch
			{
			}
			throw;
		}
		// On success the directory is not deleted here; it stays in place for the returned reader,
		// which reads it as UTF-8.
		return new TempDirectoryReader(outputPath, Encoding.UTF8);
	}

	public static TempDirectoryReader ConvertToFile(string inputPath, bool option, int timeout, double limit)
	{
		inputPath = QuoteArgument(inputPath);
		string outputPath = CreateTempWorkspace();
		// A single flag, written as 1 or 0, follows the two paths.
		ProcessStartInfo startInfo = CreateStartInfo(string.Concat(ResourceStrings.LookupString(-337311115), inputPath, ResourceStrings.LookupString(-337367599), QuoteArgument(outputPath), ResourceStrings.LookupString(-337367599), (option ? 1 : 0).ToString()), ToolPath, ResourceStrings.LookupString(-337310741));
		try
		{
			RunProcess(startInfo, timeout, limit, ToolPath);
		}
		catch (Exception)
		{
			try
			{
				Directory.Delete(Path.GetDirectoryName(outputPath), recursive: true);
			}
			catch
			{
			}
			throw;
		}
		return new TempDirectoryReader(outputPath, Encoding.UTF8);
	}

	public static TempDirectoryReader ConvertWithSizing(string inputPath, bool option1, bool option2, bool option3, double value, int timeout, double limit)
	{
		inputPath = QuoteArgument(inputPath);
		string outputPath = CreateTempWorkspace();
		// The double is written with the invariant culture, so 2.5 becomes "2.5" and never "2,5",
		// whatever the machine locale.
		ProcessStartInfo startInfo = CreateStartInfo(string.Concat(ResourceStrings.LookupString(-337311127), inputPath, ResourceStrings.LookupString(-337367599), QuoteArgument(outputPath), ResourceStrings.LookupString(-337367599), (option1 ? 1 : 0).ToString(), ResourceStrings.LookupString(-337367599), (option2 ? 1 : 0).ToString(), ResourceStrings.LookupString(-337367599), (option3 ? 1 : 0).ToString(), ResourceStrings.LookupString(-337367599), value.ToString(CultureInfo.InvariantCulture)), ToolPath, ResourceStrings.LookupString(-337310741));
		try
		{
			RunProcess(startInfo, timeout, limit, ToolPath);
		}
		catch (Exception)
		{
			try
			{
				Directory.Delete(Path.GetDirectoryName(outputPath), recursive: true);
			}
			catch
			{
			}
			throw;
		}
		return new TempDirectoryReader(outputPath, Encoding.UTF8);
	}

	public static TempDirectoryReader ConvertWithLayout(string inputPath, bool option1, bool option2, bool option3, double value, int timeout, double limit)
	{
		inputPath = QuoteArgument(inputPath);
		string outputPath = CreateTempWorkspace();
		// Same arguments as ConvertWithSizing; only the command verb differs.
		ProcessStartInfo startInfo = CreateStartInfo(string.Concat(ResourceStrings.LookupString(-337311137), inputPath, ResourceStrings.LookupString(-337367599), QuoteArgument(outputPath), ResourceStrings.LookupString(-337367599), (option1 ? 1 : 0).ToString(), ResourceStrings.LookupString(-337367599), (option2 ? 1 : 0).ToString(), ResourceStrings.LookupString(-337367599), (option3 ? 1 : 0).ToString(), ResourceStrings.LookupString(-337367599), value.ToString(CultureInfo.InvariantCulture)), ToolPath, ResourceStrings.LookupString(-337310741));
		try
		{
			RunProcess(startInfo, timeout, limit, ToolPath);
		}
		catch (Exception)
		{
			try
			{
				Directory.Delete(Path.GetDirectoryName(outputPath), recursive: true);
			}
			catch
			{
			}
			throw;
		}
		return new TempDirectoryReader(outputPath, Encoding.UTF8);
	}

	public static TempDirectoryReader ConvertWithFlags(string inputPath, bool option1, bool option2, bool option3, bool option4, int timeout, double limit)
	{
		inputPath = QuoteArgument(inputPath);
		string outputPath = CreateTempWorkspace();
		// Four flags, each written as 1 or 0, follow the quoted input and output paths.
		ProcessStartInfo startInfo = CreateStartInfo(string.Concat(ResourceStrings.LookupString(-337311155), inputPath, ResourceStrings.LookupString(-337367599), QuoteArgument(outputPath), ResourceStrings.LookupString(-337367599), (option1 ? 1 : 0).ToString(), ResourceStrings.LookupString(-337367599), (option2 ? 1 : 0).ToString(), ResourceStrings.LookupString(-337367599), (option3 ? 1 : 0).ToString(), ResourceStrings.LookupString(-337367599), (option4 ? 1 : 0).ToString()), ToolPath, ResourceStrings.LookupString(-337310741));
		try
		{
			RunProcess(startInfo, timeout, limit, ToolPath);
		}
		catch (Exception)
		{
			try
			{
				Directory.Delete(Path.GetDirectoryName(outputPath), recursive: true);
			}
			catch
			{
			}
			throw;
		}
		return new TempDirectoryReader(outputPath, Encoding.UTF8);
	}

	public static TempDirectoryReader ConvertWithScale(string inputPath, int timeout, double limit)
	{
		inputPath = QuoteArgument(inputPath);
		string outputPath = CreateTempWorkspace();
		// Only the input and output paths are passed, with no flags.
		ProcessStartInfo startInfo = CreateStartInfo(ResourceStrings.LookupString(-337311167) + inputPath + ResourceStrings.LookupString(-337367599) + QuoteArgument(outputPath), ToolPath, ResourceStrings.LookupString(-337310741));
		try
		{
			RunProcess(startInfo, timeout, limit, ToolPath);
		}
		catch (Exception)
		{
			try
			{
				Directory.Delete(Path.GetDirectoryName(outputPath), recursive: true);
			}
			catch
			{
			}
			throw;
		}
		return new TempDirectoryReader(outputPath, Encoding.UTF8);
	}
}
