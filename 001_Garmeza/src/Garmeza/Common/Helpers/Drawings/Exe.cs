/*
 * Builds argument strings for an external executable, runs it through the inherited process
 * helpers with a retry count and a time limit, and exchanges data with it through files. Most
 * public methods follow the same steps: quote the paths, turn booleans into 0 or 1, join the
 * fields with a separator looked up from ResourceStrings, and run the process. Afterwards they
 * check the first line of the output file for error keywords (ThrowIfErrorFile), parse a
 * line-based result file into ParseResult and ResultSection objects (ReadResult, ReadNode), or
 * return a reader over a temporary workspace. The shape-export path measures each drawing document
 * with IncludeElement and writes one text file per document, plus any embedded binary files,
 * through WriteElement into a temp directory. That directory is deleted after the run, either
 * inline or, for the async variant, by ExternalProcess once the tool exits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

/// <summary>
/// Runs the external geometry tool and exchanges shape data with it through files.
/// </summary>
internal sealed partial class ExternalTool : ProcessRunner
{
    /// <summary>
    /// Default directory argument for CreateStartInfo and RunProcess, also passed to
    /// ThrowOnExitCode. Methods that take exeDirectory use it when that value is null; the parse
    /// methods also use it when exeDirectory is empty.
    /// </summary>
    public static readonly string FallbackString = ResourceStrings.LookupString(-337271843);

    /// <summary>
    /// Creates a fresh workspace, runs the tool on inputPath with three 0/1 flags, and returns a
    /// reader over the workspace only after a successful run. outputPath is assigned before the
    /// run, so the caller receives it even though the failure branch deletes its directory.
    /// </summary>
    public static TempDirectoryReader ExecuteToolWithOutput(string inputPath,
        out string outputPath,
        bool includeConnections,
        bool ignoreProjectOrigin,
        bool recursive,
        int retries,
        double timeLimit)
    {
        // From here on inputPath holds its quoted form, so the concatenation below needs no
        // further quoting.
        inputPath = QuoteArgument(inputPath);
        int i_includeConnections = includeConnections ? 1 : 0;
        int i_ignoreProjectOrigin = ignoreProjectOrigin ? 1 : 0;
        int i_recursive = recursive ? 1 : 0;
        // The workspace is created before the process starts so the catch block below has a
        // directory to remove.
        outputPath = CreateTempWorkspace();

        // Field order is command token, input, output, then the connection, project-origin and
        // recursive flags, each joined by the same separator. The tool reads the fields by
        // position, so this order must be kept.
        ProcessStartInfo startInfo = CreateStartInfo(ResourceStrings.LookupString(-337271863) + inputPath
            + ResourceStrings.LookupString(-337367599) + QuoteArgument(outputPath)
            + ResourceStrings.LookupString(-337367599) + i_includeConnections.ToString()
            + ResourceStrings.LookupString(-337367599) + i_ignoreProjectOrigin.ToString()
            + ResourceStrings.LookupString(-337367599) + i_recursive.ToString(),
            FallbackString, ResourceStrings.LookupString(-337310741));

        try
        {
            RunProcess(startInfo, retries, timeLimit, FallbackString);
        }
        catch (Exception e)
        {
            // Removes the whole directory that contains outputPath. Any failure to delete is
            // swallowed so the exception from the run is the one rethrown.
            try { Directory.Delete(Path.GetDirectoryName(outputPath), true); } catch { }
            throw e;
        }
        return new TempDirectoryReader(outputPath, Encoding.Default);
    }

    /// <summary>
    /// Same flow as ExecuteToolWithOutput, with a different command token and the fields type,
    /// break-poly flag and split-text flag.
    /// </summary>
    public static TempDirectoryReader ExecuteToolWithOutputAlt(string inputPath,
        out string outputPath,
        int type,
        bool breakPoly,
        bool splitText,
        int retries,
        double timeLimit)
    {
        inputPath = QuoteArgument(inputPath);
        int i_breakPoly = breakPoly ? 1 : 0;
        int i_splitText = splitText ? 1 : 0;
        outputPath = CreateTempWorkspace();

        ProcessStartInfo startInfo = CreateStartInfo(ResourceStrings.LookupString(-337271869) + inputPath
            + ResourceStrings.LookupString(-337367599) + QuoteArgument(outputPath)
            + ResourceStrings.LookupString(-337367599) + type.ToString()
            + ResourceStrings.LookupString(-337367599) + i_breakPoly.ToString()
            + ResourceStrings.LookupString(-337367599) + i_splitText.ToString(),
            FallbackString, ResourceStrings.LookupString(-337310741));

        try
        {
            RunProcess(startInfo, retries, timeLimit, FallbackString);
        }
        catch (Exception e)
        {
            try { Directory.Delete(Path.GetDirectoryName(outputPath), true); } catch { }
            throw e;
        }
        return new TempDirectoryReader(outputPath, Encoding.Default);
    }

    /// <summary>
    /// Quotes each input path, joins all of them into one argument, runs the tool and then checks
    /// the first line of outputPath for an error keyword. The caller's list is modified in place.
    /// </summary>
    public static void RunBatchCommand(
        List<string> inputPaths,
        string outputPath,
        int retries,
        double timeLimit)
    {
        for (int i = 0; i < inputPaths.Count; ++i)
        {
            // An entry is wrapped only when neither its first nor its last character is a double
            // quote, so a value such as a path that ends in a quote is left unchanged. An empty
            // entry throws IndexOutOfRangeException at [0].
            if (inputPaths[i][0] != '\"' && inputPaths[i][inputPaths[i].Length - 1] != '\"')
                inputPaths[i] = ResourceStrings.LookupString(-337301753) + inputPaths[i] + ResourceStrings.LookupString(-337301753);
        }

        // Uses the same separator that GetAxisGroupString places between groups.
        string joinedPath = string.Join(ResourceStrings.LookupString(-337300863), inputPaths);

        ProcessStartInfo info = CreateStartInfo(ResourceStrings.LookupString(-337272267) + joinedPath + ResourceStrings.LookupString(-337367599) + QuoteArgument(outputPath),
            FallbackString, ResourceStrings.LookupString(-337310741));
        RunProcess(info, retries, timeLimit, FallbackString);

        ThrowIfErrorFile(outputPath);
    }

    /// <summary>
    /// Runs the tool on a shape input and an axis input, then checks the output file. exeDirectory,
    /// when not null, replaces FallbackString for both the start info and the run.
    /// </summary>
    public static void RunScriptFile(
        string inputPath,
        string axisInputPath,
        string outputPath,
        int type,
        bool boolAType,
        List<List<int>> axisGroups,
        int retries,
        double timeLimit,
        string exeDirectory)
    {
        inputPath = QuoteArgument(inputPath);
        axisInputPath = QuoteArgument(axisInputPath);

        // A null axisGroups produces an empty string, so the argument line still ends with a
        // separator.
        string axisGroupString = GetAxisGroupString(axisGroups);

        ProcessStartInfo info = CreateStartInfo(ResourceStrings.LookupString(-337272284) + inputPath
            + ResourceStrings.LookupString(-337367599) + axisInputPath
            + ResourceStrings.LookupString(-337367599) + QuoteArgument(outputPath)
            + ResourceStrings.LookupString(-337367599) + type.ToString()
            + ResourceStrings.LookupString(-337367599) + (boolAType ? 1 : 0).ToString()
            + ResourceStrings.LookupString(-337367599) + axisGroupString,
            exeDirectory ?? FallbackString, ResourceStrings.LookupString(-337310741));
        RunProcess(info, retries, timeLimit, exeDirectory ?? FallbackString);

        ThrowIfErrorFile(outputPath);
    }

    /// <summary>
    /// Loads the drawing synchronously and then hands over to ExportAndRunShapesAsync, so load
    /// errors throw here instead of faulting the returned task. Only this entry point quotes
    /// inputPath; both ExportAndRunShapes variants use inputPath exactly as given.
    /// </summary>
    public static Task RunShapesAsync(
        string inputPath,
        string drawingPath,
        string outputPath,
        int type,
        bool boolAType,
        bool forceOpaque,
        List<List<int>> axisGroups,
        int retries,
        double timeLimit,
        string exeDirectory)
    {
        inputPath = QuoteArgument(inputPath);

        List<DrawingLoader.DrawingDocument> documents = DrawingLoader.LoadDrawing(drawingPath, true, true, true, null);

        return ExportAndRunShapesAsync(inputPath, documents, outputPath, type, boolAType, forceOpaque, axisGroups, retries, timeLimit, exeDirectory);
    }

    /// <summary>
    /// Synchronous shape export. It writes every document into a new temp directory, runs the tool
    /// with that directory as an argument, checks the output file, and always removes the temp
    /// directory afterwards.
    /// </summary>
    public static void ExportAndRunShapes(
        string inputPath,
        List<DrawingLoader.DrawingDocument> documents,
        string outputPath,
        int type,
        bool boolAType,
        bool forceOpaque,
        List<List<int>> axisGroups,
        int retries,
        double timeLimit,
        string exeDirectory)
    {
        string tempPath = CreateTempDirectory();
        try
        {
            // The files must exist before the process starts, because the tool only receives the
            // directory path.
            WriteShapeFiles(documents, tempPath, forceOpaque);

            string axisGroupString = GetAxisGroupString(axisGroups);

            string arguments = ResourceStrings.LookupString(-337272294) + inputPath
                + ResourceStrings.LookupString(-337367599) + QuoteArgument(tempPath)
                + ResourceStrings.LookupString(-337367599) + QuoteArgument(outputPath)
                + ResourceStrings.LookupString(-337367599) + type.ToString()
                + ResourceStrings.LookupString(-337367599) + (boolAType ? 1 : 0).ToString()
                + ResourceStrings.LookupString(-337367599) + axisGroupString;

            ProcessStartInfo info = CreateStartInfo(arguments, exeDirectory ?? FallbackString, ResourceStrings.LookupString(-337310741));
            RunProcess(info, retries, timeLimit, exeDirectory ?? FallbackString);

            ThrowIfErrorFile(outputPath);
        }
        finally
        {
            // Runs on success and on failure alike. Errors from the delete are ignored so they
            // cannot hide an exception from the try block.
            try
            {
                if (Directory.Exists(tempPath))
                    Directory.Delete(tempPath, true);
            }
            catch { }
        }
    }

    /// <summary>
    /// Async shape export. On the success path the temp directory is not deleted here:
    /// ExternalProcess deletes it after the tool exits. The catch below only cleans up when writing
    /// the files or setting up the process throws before launch.
    /// </summary>
    public static Task ExportAndRunShapesAsync(
        string inputPath,
        List<DrawingLoader.DrawingDocument> documents,
        string outputPath,
        int type,
        bool boolAType,
        bool forceOpaque,
        List<List<int>> axisGroups,
        int retries,
        double timeLimit,
        string exeDirectory)
    {
        string tempPath = CreateTempDirectory();
        try
        {
            WriteShapeFiles(documents, tempPath, forceOpaque);

            string axisGroupString = GetAxisGroupString(axisGroups);

            string arguments = ResourceStrings.LookupString(-337272294) + inputPath
                + ResourceStrings.LookupString(-337367599) + QuoteArgument(tempPath)
                + ResourceStrings.LookupString(-337367599) + QuoteArgument(outputPath)
                + ResourceStrings.LookupString(-337367599) + type.ToString()
                + ResourceStrings.LookupString(-337367599) + (boolAType ? 1 : 0).ToString()
                + ResourceStrings.LookupString(-337367599) + axisGroupString;

            ProcessStartInfo info = CreateStartInfo(arguments, exeDirectory ?? FallbackString, ResourceStrings.LookupString(-337310741));

            // The process object carries tempPath and outputPath so it can clean up and check the
            // output once the run ends.
            var process = new ExternalProcess(tempPath, outputPath, info);

            // The task returned by RunExternalAsync is not awaited. That method catches every
            // exception and forwards it to its TaskCompletionSource, so callers observe completion
            // and errors through GetTask.
            process.RunExternalAsync(retries, timeLimit);

            return process.GetTask();
        }
        catch (Exception e)
        {
            try
            {
                if (Directory.Exists(tempPath))
                    Directory.Delete(tempPath, true);
            }
            catch { }
            throw e;
        }
    }

    /// <summary>
    /// Runs the tool with an input, an output and a numeric mode, then checks the first line of the
    /// output file for an error keyword.
    /// </summary>
    public static void RunSimpleCommand(
        string inputPath,
        string outputPath,
        int mode,
        int retries,
        double timeLimit,
        string exeDirectory)
    {
        inputPath = QuoteArgument(inputPath);

        ProcessStartInfo info = CreateStartInfo(ResourceStrings.LookupString(-337272309) + inputPath
            + ResourceStrings.LookupString(-337367599) + QuoteArgument(outputPath)
            + ResourceStrings.LookupString(-337367599) + mode.ToString(),
            exeDirectory ?? FallbackString, ResourceStrings.LookupString(-337310741));
        RunProcess(info, retries, timeLimit, exeDirectory ?? FallbackString);

        ThrowIfErrorFile(outputPath);
    }

    /// <summary>
    /// Takes a temp file path for name from NumberFormats and, when CustomTempPath is set, keeps
    /// only the file name and places it in that directory. For example, a returned path ending in
    /// name.ext becomes CustomTempPath combined with name.ext.
    /// </summary>
    private static string GetResultFilePath(string name)
    {
        string path = NumberFormats.GetTempFilePath(name);
        if (CustomTempPath != null)
            path = Path.Combine(CustomTempPath, Path.GetFileName(path));
        return path;
    }

    /// <summary>
    /// Runs the tool with two 0/1 flags, writing to a generated result file, and parses that file
    /// with ReadResult. Parse errors are reported through ParseResult.Succeeded rather than thrown;
    /// process failures from RunProcess still throw.
    /// </summary>
    public static ParseResult ExecuteAndParse(string inputPath, bool firstFlag, int retries, double timeLimit, string exeDirectory, bool secondFlag)
    {
        inputPath = QuoteArgument(inputPath);
        int i_firstFlag = firstFlag ? 1 : 0;
        int i_secondFlag = secondFlag ? 1 : 0;
        string resultPath = GetResultFilePath(ResourceStrings.LookupString(-337298813));

        string arguments = ResourceStrings.LookupString(-337272197) + inputPath
            + ResourceStrings.LookupString(-337367599) + QuoteArgument(resultPath)
            + ResourceStrings.LookupString(-337367599) + i_firstFlag.ToString()
            + ResourceStrings.LookupString(-337367599) + i_secondFlag.ToString();
        ProcessStartInfo startInfo = CreateStartInfo(arguments, string.IsNullOrEmpty(exeDirectory) ? FallbackString : exeDirectory, ResourceStrings.LookupString(-337310741));

        try
        {
            RunProcess(startInfo, retries, timeLimit, FallbackString);
            // The whole file is read with Encoding.Default before parsing, so the file handle is
            // closed before the finally block deletes the file.
            return ReadResult(new StringReader(File.ReadAllText(resultPath, Encoding.Default)));
        }
        finally
        {
            // The result file is removed on both success and failure, and any error from the
            // delete is ignored.
            try { File.Delete(resultPath); } catch { }
        }
    }

    /// <summary>
    /// Same as ExecuteAndParse with only the input and result paths as arguments.
    /// </summary>
    public static ParseResult ExecuteFileAndParse(string inputPath, int retries, double timeLimit, string exeDirectory)
    {
        inputPath = QuoteArgument(inputPath);
        string resultPath = GetResultFilePath(ResourceStrings.LookupString(-337298813));

        string arguments = ResourceStrings.LookupString(-337272211) + inputPath
            + ResourceStrings.LookupString(-337367599) + QuoteArgument(resultPath);
        ProcessStartInfo startInfo = CreateStartInfo(arguments, string.IsNullOrEmpty(exeDirectory) ? FallbackString : exeDirectory, ResourceStrings.LookupString(-337310741));

        try
        {
            RunProcess(startInfo, retries, timeLimit, FallbackString);
            return ReadResult(new StringReader(File.ReadAllText(resultPath, Encoding.Default)));
        }
        finally
        {
            try { File.Delete(resultPath); } catch { }
        }
    }

    /// <summary>
    /// Asks the tool to write a check file next to inputPath and returns whether its first line
    /// matches a looked-up string exactly. The check file is left on disk.
    /// </summary>
    public static bool CheckResultFile(string inputPath, int mode, int retries, double timeLimit)
    {
        // The directory is taken before quoting, because Path.GetDirectoryName on the quoted form
        // would keep the leading quote. The file name is appended directly to the directory
        // string.
        string checkPath = Path.GetDirectoryName(inputPath) + ResourceStrings.LookupString(-337272217);
        inputPath = QuoteArgument(inputPath);

        ProcessStartInfo startInfo = CreateStartInfo(ResourceStrings.LookupString(-337272242) + inputPath
            + ResourceStrings.LookupString(-337367599) + QuoteArgument(checkPath)
            + ResourceStrings.LookupString(-337367599) + mode.ToString(),
            FallbackString, ResourceStrings.LookupString(-337310741));
        RunProcess(startInfo, retries, timeLimit, FallbackString);

        // An empty check file throws IndexOutOfRangeException at [0], and a missing file throws
        // from File.ReadAllLines.
        return File.ReadAllLines(checkPath)[0].Equals(ResourceStrings.LookupString(-337334861));
    }

    /// <summary>
    /// Runs the tool with three integers and a flag and returns outputPath unchanged. The output
    /// file is not checked for error keywords.
    /// </summary>
    public static string ExecuteAndReturnPath(string inputPath, string outputPath, int first, int second, int third, bool flag, int retries, double timeLimit)
    {
        inputPath = QuoteArgument(inputPath);
        int i_flag = flag ? 1 : 0;

        ProcessStartInfo startInfo = CreateStartInfo(ResourceStrings.LookupString(-337272256) + inputPath
            + ResourceStrings.LookupString(-337367599) + QuoteArgument(outputPath)
            + ResourceStrings.LookupString(-337367599) + first.ToString()
            + ResourceStrings.LookupString(-337367599) + second.ToString()
            + ResourceStrings.LookupString(-337367599) + third.ToString()
            + ResourceStrings.LookupString(-337367599) + i_flag.ToString(),
            FallbackString, ResourceStrings.LookupString(-337310741));
        RunProcess(startInfo, retries, timeLimit, FallbackString);

        return outputPath;
    }

    /// <summary>
    /// Starts the tool and returns the running Process without waiting for it, so waiting for and
    /// disposing the process is left to the caller.
    /// </summary>
    public static Process StartProcess(string inputPath, int first, float scale, int second, bool flag, string outputPath)
    {
        inputPath = QuoteArgument(inputPath);
        int i_flag = flag ? 1 : 0;

        // scale uses InvariantCulture so the decimal separator does not depend on the machine
        // locale; the integer fields use the default ToString.
        ProcessStartInfo startInfo = CreateStartInfo(ResourceStrings.LookupString(-337272134) + inputPath
            + ResourceStrings.LookupString(-337367599) + QuoteArgument(outputPath)
            + ResourceStrings.LookupString(-337367599) + first.ToString()
            + ResourceStrings.LookupString(-337367599) + scale.ToString(CultureInfo.InvariantCulture)
            + ResourceStrings.LookupString(-337367599) + second.ToString()
            + ResourceStrings.LookupString(-337367599) + i_flag.ToString(),
            FallbackString, ResourceStrings.LookupString(-337310741));

        return ProcessRunner.StartProcess(startInfo);
    }

    /// <summary>
    /// Reads only the first line of path and throws when its first token, split on spaces and
    /// commas, matches one of two error keywords; any other token returns normally. An empty file
    /// gives a null line and throws NullReferenceException; an empty first line throws
    /// IndexOutOfRangeException at parts[0].
    /// </summary>
    public static void ThrowIfErrorFile(string path)
    {
        using (StreamReader reader = new StreamReader(path))
        {
            string line = reader.ReadLine();
            string[] parts = line.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);

            if (parts[0] == ResourceStrings.LookupString(-337313414))
            {
                // The message starts one character after the first occurrence of the marker. If
                // the marker is absent, IndexOf returns -1 and the whole line becomes the message.
                int start = line.IndexOf(ResourceStrings.LookupString(-337315907)) + 1;
                string message = line.Substring(start);
                // When the message contains a looked-up substring, another looked-up text is
                // appended before the exception is thrown.
                if (message.Contains(ResourceStrings.LookupString(-337272148)))
                    message += ResourceStrings.LookupString(-337272175);
                throw new NotSupportedException(message);
            }

            if (parts[0] == ResourceStrings.LookupString(-337272103))
            {
                int start = line.IndexOf(ResourceStrings.LookupString(-337315907)) + 1;
                throw new DrawingException(line.Substring(start));
            }
        }
    }

    /// <summary>
    /// Parses the tool's line-based result into a ParseResult, routing each line by its first
    /// token. section is the current target for section-level keywords and is replaced at each
    /// section-start keyword. Any exception while parsing, such as a bad number, a missing field or
    /// a missing ':', is caught and returns the partly filled result with Succeeded set to false.
    /// </summary>
    private static ParseResult ReadResult(StringReader reader)
    {
        ParseResult result = new ParseResult();
        // This initial section joins Sections only when a version line reads 1. Otherwise, section
        // keywords that appear before the first section-start keyword change an object the result
        // never exposes.
        ResultSection section = new ResultSection();
        result.Succeeded = true;
        result.HasErrorDetail = false;

        string line;
        try
        {
            while ((line = reader.ReadLine()) != null)
            {
                // Splitting happens before the empty-line check, and that check must stay ahead of
                // parts[0], because an empty line yields no tokens.
                string[] parts = line.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (line == string.Empty)
                    continue;

                string keyword = parts[0];

                if (keyword == ResourceStrings.LookupString(-337313414))
                {
                    result.Succeeded = false;
                    // Only the text between the first and second ':' is kept, so anything after a
                    // second colon is dropped. An error line ends parsing right away.
                    result.ErrorMessage = line.Split(':')[1];
                    if (result.ErrorMessage.Contains(ResourceStrings.LookupString(-337265275)))
                        result.HasErrorDetail = true;
                    return result;
                }
                else if (keyword == ResourceStrings.LookupString(-337265360))
                {
                    result.Title = line.Split(':')[1];
                }
                else if (keyword == ResourceStrings.LookupString(-337265388))
                {
                    result.Subtitle = line.Split(':')[1];
                }
                else if (keyword == ResourceStrings.LookupString(-337272128))
                {
                    // int.Parse uses the current culture here, unlike the double fields below.
                    result.Version = int.Parse(parts[1]);
                    if (result.Version == 1)
                        result.Sections.Add(section);
                }
                else if (keyword == ResourceStrings.LookupString(-337265286))
                {
                    ResultSection newSection = new ResultSection();
                    result.Sections.Add(newSection);
                    section = newSection;
                }
                else if (keyword == ResourceStrings.LookupString(-337265299))
                {
                    section.Enabled = false;
                }
                else if (keyword == ResourceStrings.LookupString(-337265397))
                {
                    // Fields 1–4 give two points (x1,y1) and (x2,y2), and the box is built by
                    // including both of them.
                    BoundingBox2 bounds = new BoundingBox2();
                    bounds.Include(new Vector2D(double.Parse(parts[1], CultureInfo.InvariantCulture), double.Parse(parts[2], CultureInfo.InvariantCulture)));
                    bounds.Include(new Vector2D(double.Parse(parts[3], CultureInfo.InvariantCulture), double.Parse(parts[4], CultureInfo.InvariantCulture)));
                    section.MinBounds = bounds;
                }
                else if (keyword == ResourceStrings.LookupString(-337265370))
                {
                    BoundingBox2 bounds = new BoundingBox2();
                    bounds.Include(new Vector2D(double.Parse(parts[1], CultureInfo.InvariantCulture), double.Parse(parts[2], CultureInfo.InvariantCulture)));
                    bounds.Include(new Vector2D(double.Parse(parts[3], CultureInfo.InvariantCulture), double.Parse(parts[4], CultureInfo.InvariantCulture)));
                    section.MaxBounds = bounds;
                }
                else if (keyword == ResourceStrings.LookupString(-337265313))
                {
                    // Fills in whatever bounds are missing. If one box is present, the other
                    // becomes a Duplicate of it; if neither is, both get separate duplicates of a
                    // box from the origin to (parts[1], parts[2]). Separate instances matter
                    // because the size keyword shifts MinBounds and MaxBounds one after the other,
                    // and a shared object would be shifted twice.
                    if (section.MinBounds != null && section.MaxBounds != null)
                        continue;

                    if (section.MinBounds == null && section.MaxBounds != null)
                    {
                        section.MinBounds = section.MaxBounds.Duplicate();
                    }
                    else if (section.MaxBounds == null && section.MinBounds != null)
                    {
                        section.MaxBounds = section.MinBounds.Duplicate();
                    }
                    else
                    {
                        BoundingBox2 fallback = new BoundingBox2();
                        fallback.Include(Vector2D.Zero());
                        fallback.Include(new Vector2D(double.Parse(parts[1], CultureInfo.InvariantCulture), double.Parse(parts[2], CultureInfo.InvariantCulture)));
                        section.MaxBounds = fallback.Duplicate();
                        section.MinBounds = fallback.Duplicate();
                    }
                }
                else if (keyword == ResourceStrings.LookupString(-337265335))
                {
                    section.Enabled = false;
                    section.Name = line.Split(':')[1];
                }
                else if (keyword == ResourceStrings.LookupString(-337265231))
                {
                    section.Enabled = true;
                }
                else if (keyword == ResourceStrings.LookupString(-337313386))
                {
                    // Each size value is scaled by 39.37 * 72. For example, Size (1, 2) gives
                    // offsets 2834.64 and 5669.28, which are added to both corners of both boxes.
                    // If either box is still null this throws, and the catch marks the result as
                    // failed.
                    section.Size = Tuple.Create(int.Parse(parts[1]), int.Parse(parts[2]));
                    double offsetX = 39.37 * section.Size.Item1 * 72d;
                    double offsetY = 39.37 * section.Size.Item2 * 72d;
                    section.MinBounds.Max += new Vector2D(offsetX, offsetY);
                    section.MinBounds.Min += new Vector2D(offsetX, offsetY);
                    section.MaxBounds.Max += new Vector2D(offsetX, offsetY);
                    section.MaxBounds.Min += new Vector2D(offsetX, offsetY);
                }
                else if (keyword == ResourceStrings.LookupString(-337265249))
                {
                    // ReadNode consumes lines up to the block's end marker, so this loop resumes
                    // on the line after the block.
                    section.Node = ReadNode(ResourceStrings.LookupString(-337265249), reader);
                }
            }
        }
        catch
        {
            result.Succeeded = false;
        }
        return result;
    }

    /// <summary>
    /// Builds an XElement from lines until one equals the end prefix followed by name. A child
    /// keyword recurses using parts[1] as the child name; any other line becomes an attribute named
    /// by its first token. If the input ends first, ReadLine returns null and line.Split throws,
    /// which ReadResult's catch turns into a failed result.
    /// </summary>
    private static XElement ReadNode(string name, StringReader reader)
    {
        XElement node = new XElement(name);
        string line;
        while ((line = reader.ReadLine()) != ResourceStrings.LookupString(-337368036) + name)
        {
            string[] parts = line.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (line == string.Empty)
                continue;

            if (parts[0] == ResourceStrings.LookupString(-337265164))
            {
                XElement child = ReadNode(parts[1], reader);
                node.Add(child);
            }
            else
            {
                // The remaining tokens are re-joined with the field separator, so commas and runs
                // of spaces in a value collapse into single separators. A repeated attribute name
                // or a first token that is not a valid XML name makes the XElement or XAttribute
                // call throw.
                XAttribute attribute = new XAttribute(parts[0], string.Join(ResourceStrings.LookupString(-337367599), parts.Skip(1).ToArray()));
                node.Add(attribute);
            }
        }
        return node;
    }

    /// <summary>
    /// Encodes groups as separator-joined integers. For example, [[1,2],[3]] becomes 1, the point
    /// separator, 2, the group separator, then 3. A null or empty list gives an empty string.
    /// </summary>
    private static string GetAxisGroupString(List<List<int>> axisGroups)
    {
        string result = string.Empty;
        if (axisGroups != null)
        {
            for (int i = 0; i < axisGroups.Count; i++)
            {
                // This is the same separator FormatPoint places between X and Y.
                string separator = ResourceStrings.LookupString(-337327200);
                List<int> group = axisGroups[i];
                string groupText = string.Join(separator, group.Select(x => x.ToString()).ToArray());
                result += groupText;
                if (i != axisGroups.Count - 1)
                    result += ResourceStrings.LookupString(-337300863);
            }
        }
        return result;
    }

    /// <summary>
    /// Writes X and Y with InvariantCulture so decimals always use a dot.
    /// </summary>
    private static string FormatPoint(Vector2D point)
    {
        return point.X.ToString(CultureInfo.InvariantCulture) + ResourceStrings.LookupString(-337327200) + point.Y.ToString(CultureInfo.InvariantCulture);
    }

    private static string FormatBounds(BoundingBox2 bounds)
    {
        return FormatPoint(bounds.Min) + ResourceStrings.LookupString(-337367599) + FormatPoint(bounds.Max);
    }

    /// <summary>
    /// Header for a polyline line: token, bounds, depth, closed flag, kind and thickness. thickness
    /// is formatted with its own ToString, not the InvariantCulture that the coordinates use.
    /// </summary>
    private static string LineHeader(string boundsText, int depth, int closed, int kind, object thickness)
    {
        return string.Concat(new[]
        {
            ResourceStrings.LookupString(-337265615),
            boundsText,
            ResourceStrings.LookupString(-337367599),
            depth.ToString(),
            ResourceStrings.LookupString(-337367599),
            closed.ToString(),
            ResourceStrings.LookupString(-337367599),
            kind.ToString(),
            ResourceStrings.LookupString(-337367599),
            thickness.ToString()
        });
    }

    /// <summary>
    /// For each document, computes the bounds of all entities first, because the file header and
    /// the arc point collection both need them, and then writes each entity. The file name is
    /// tempPath plus a looked-up text plus the document index, and File.AppendText adds to any file
    /// that already has that name.
    /// </summary>
    private static void WriteShapeFiles(List<DrawingLoader.DrawingDocument> documents, string tempPath, bool forceOpaque)
    {
        for (int i = 0; i < documents.Count; i++)
        {
            // index is passed by value and never updated here, so numbering for embedded files
            // starts at 0 for every element. The File.Exists loop in WriteElement is what keeps
            // names unique.
            int index = 0;
            BoundingBox2 bounds = new BoundingBox2();
            foreach (FormElement element in documents[i].Entities)
                IncludeElement(element, bounds);

            using (StreamWriter writer = File.AppendText(tempPath + ResourceStrings.LookupString(-337265176) + i.ToString()))
            {
                writer.WriteLine(ResourceStrings.LookupString(-337265188) + FormatBounds(bounds), CultureInfo.InvariantCulture);
                foreach (FormElement element in documents[i].Entities)
                    WriteElement(element, writer, tempPath, i.ToString(), forceOpaque, bounds, index);
            }
        }
    }

    /// <summary>
    /// Writes one element and, for groups, all of its descendants as lines of the shape file,
    /// checking types in a fixed order. Bounds come from IncludeElement, the same routine used for
    /// the document bounds. Types with no branch here throw at the end.
    /// </summary>
    private static void WriteElement(FormElement element, StreamWriter writer, string tempPath, string documentId, bool forceOpaque, BoundingBox2 documentBounds, int index)
    {
        // When the top byte of Depth (bits 24–31) is zero, it is set to 0xFF and the lower 24 bits
        // are kept. For example, 0x00123456 becomes 0xFF123456. The change is made on the element
        // itself, so it remains after the export.
        if (forceOpaque && ((element.Depth >> 24) & 0xFF) == 0)
            element.Depth = (element.Depth & 0x00FFFFFF) | unchecked((int)0xFF000000);

        BoundingBox2 bounds = new BoundingBox2();
        IncludeElement(element, bounds);
        string boundsText = FormatBounds(bounds);

        ContourGroup group = element as ContourGroup;
        if (group != null)
        {
            // A group is written as a begin line with its bounds, then its children, then an end
            // line.
            writer.Write(ResourceStrings.LookupString(-337265200) + boundsText);
            writer.WriteLine(string.Empty);
            foreach (FormElement child in group.Children)
                WriteElement(child, writer, tempPath, documentId, forceOpaque, documentBounds, index);
            writer.Write(ResourceStrings.LookupString(-337265214));
            writer.WriteLine(string.Empty);
            return;
        }

        Segment segment = element as Segment;
        if (segment != null)
        {
            // A segment uses a header whose closed, kind and thickness fields are all 0, followed
            // by its start and end points.
            writer.Write(LineHeader(boundsText, segment.Depth, 0, 0, 0), CultureInfo.InvariantCulture);
            writer.Write(ResourceStrings.LookupString(-337367599) + segment.Start.X.ToString(CultureInfo.InvariantCulture) + ResourceStrings.LookupString(-337327200) + segment.Start.Y.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            writer.Write(ResourceStrings.LookupString(-337367599) + segment.End.X.ToString(CultureInfo.InvariantCulture) + ResourceStrings.LookupString(-337327200) + segment.End.Y.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            writer.WriteLine(string.Empty, CultureInfo.InvariantCulture);
            return;
        }

        Contour contour = element as Contour;
        if (contour != null)
        {
            // Edges holds pairs of point indices. Whenever an edge's start point differs exactly
            // from the previous edge's end point, a new line with a fresh header begins, so each
            // line is one connected chain. For example, edges (0,1),(1,2),(5,6) produce two lines.
            // Both endpoints of every edge are written, so a shared point appears twice in a line.
            // An odd Edges count throws at Edges[i + 1].
            if (contour.Edges.Count > 0)
            {
                writer.Write(LineHeader(boundsText, contour.Depth, contour.IsClosed ? 1 : 0, (int)contour.Kind, contour.Thickness), CultureInfo.InvariantCulture);
                for (int i = 0; i < contour.Edges.Count; i += 2)
                {
                    if (i > 0 && (contour.Points[contour.Edges[i]].X != contour.Points[contour.Edges[i - 1]].X || contour.Points[contour.Edges[i]].Y != contour.Points[contour.Edges[i - 1]].Y))
                    {
                        writer.WriteLine(string.Empty, CultureInfo.InvariantCulture);
                        writer.Write(LineHeader(boundsText, contour.Depth, contour.IsClosed ? 1 : 0, (int)contour.Kind, contour.Thickness), CultureInfo.InvariantCulture);
                    }
                    writer.Write(ResourceStrings.LookupString(-337367599) + FormatPoint(contour.Points[contour.Edges[i]]), CultureInfo.InvariantCulture);
                    writer.Write(ResourceStrings.LookupString(-337367599) + FormatPoint(contour.Points[contour.Edges[i + 1]]), CultureInfo.InvariantCulture);
                }
                writer.WriteLine(string.Empty);
            }

            // The triangle fill is written only when there is no embedded data. Each triple of
            // indices becomes a triangle, the list is passed to PatternMapper.Simplify(8), and
            // ToPaths turns the result back into point lists. The output is one line: a fill
            // token, bounds and depth, then a path marker followed by the points of each path.
            if (contour.Triangles.Count > 0 && contour.EmbeddedData == null)
            {
                List<List<Vector2D>> triangles = new List<List<Vector2D>>();
                for (int i = 0; i < contour.Triangles.Count; i += 3)
                {
                    triangles.Add(new List<Vector2D>
                    {
                        contour.Points[contour.Triangles[i]],
                        contour.Points[contour.Triangles[i + 1]],
                        contour.Points[contour.Triangles[i + 2]]
                    });
                }

                PatternMapper mapper = new PatternMapper(triangles);
                triangles = mapper.Simplify(8).ToPaths();

                writer.Write(ResourceStrings.LookupString(-337265631) + boundsText + ResourceStrings.LookupString(-337367599) + contour.Depth.ToString(), CultureInfo.InvariantCulture);
                for (int i = 0; i < triangles.Count; i++)
                {
                    writer.Write(ResourceStrings.LookupString(-337265643), CultureInfo.InvariantCulture);
                    for (int j = 0; j < triangles[i].Count; j++)
                        writer.Write(ResourceStrings.LookupString(-337367599) + FormatPoint(triangles[i][j]), CultureInfo.InvariantCulture);
                }
                writer.WriteLine(string.Empty, CultureInfo.InvariantCulture);
            }

            if (contour.EmbeddedData != null)
            {
                // An element with embedded data must have exactly four points and no holes;
                // anything else throws.
                if (contour.Points.Count != 4 || contour.Holes.Count > 0)
                    throw new Exception(ResourceStrings.LookupString(-337265657));

                // The name is built from a prefix, the document id, a separator and index. index
                // is increased until no file with that name exists in tempPath, so earlier files
                // are not overwritten.
                string fileName = ResourceStrings.LookupString(-337265595) + documentId + ResourceStrings.LookupString(-337352864) + index.ToString();
                while (File.Exists(tempPath + ResourceStrings.LookupString(-337368036) + fileName))
                    fileName = ResourceStrings.LookupString(-337265595) + documentId + ResourceStrings.LookupString(-337352864) + (++index).ToString();
                File.WriteAllBytes(tempPath + ResourceStrings.LookupString(-337368036) + fileName, contour.EmbeddedData);

                // Writes the element bounds, the size of those bounds and the file name, which
                // points the tool to the binary written above.
                writer.Write(ResourceStrings.LookupString(-337265488) + boundsText + ResourceStrings.LookupString(-337367599) + FormatPoint(bounds.Size()));
                writer.Write(ResourceStrings.LookupString(-337367599) + fileName);
                writer.WriteLine(string.Empty);
            }
            return;
        }

        EmbeddedBlob blob = element as EmbeddedBlob;
        if (blob != null)
        {
            // The bytes are written under blob.Name inside tempPath, replacing any file that
            // already has that name.
            File.WriteAllBytes(tempPath + ResourceStrings.LookupString(-337368036) + blob.Name, blob.Data);
            writer.Write(ResourceStrings.LookupString(-337265497) + blob.Name);
            writer.WriteLine(string.Empty);
            return;
        }

        PathText text = element as PathText;
        if (text != null)
        {
            // For centred or right-aligned text, Position is moved back along the rotated x axis
            // by half or all of the measured width. Position is changed on the element itself, and
            // this happens before the empty-text return. The bounds written on this line were
            // taken before the move.
            AngleMath rotation = AngleMath.CreateRotationZ(text.Rotation);
            float width = MeasureText(text);
            if (text.Alignment == PathText.AlignmentMode.Center)
                text.Position = text.Position + rotation.TransformDirection(new Vector3D(-width / 2f, 0d, 0d)).XY;
            else if (text.Alignment == PathText.AlignmentMode.Right)
                text.Position = text.Position + rotation.TransformDirection(new Vector3D(-width, 0d, 0d)).XY;

            if (string.IsNullOrEmpty(text.Text))
                return;

            // Reversed or mirrored text, a nonzero skew or shear, or Scale2 other than 1 all
            // throw.
            if (text.Reversed || text.Mirrored || text.Skew != 0f || text.Shear != 0f || text.Scale2 != 1f)
                throw new Exception(ResourceStrings.LookupString(-337265516));

            // Fields are bounds, position, size, rotation and depth, then Label after one marker
            // and Text after another, with Text last.
            writer.Write(ResourceStrings.LookupString(-337265445) + boundsText
                + ResourceStrings.LookupString(-337367599) + FormatPoint(text.Position)
                + ResourceStrings.LookupString(-337367599) + text.Size.ToString(CultureInfo.InvariantCulture)
                + ResourceStrings.LookupString(-337367599) + text.Rotation.ToString(CultureInfo.InvariantCulture)
                + ResourceStrings.LookupString(-337367599) + text.Depth.ToString()
                + ResourceStrings.LookupString(-337265457) + text.Label
                + ResourceStrings.LookupString(-337315907) + text.Text);
            writer.WriteLine(string.Empty, CultureInfo.InvariantCulture);
            return;
        }

        CircularArc circularArc = element as CircularArc;
        if (circularArc != null)
        {
            // CollectItems fills points using the document bounds, and only points at even indices
            // are written. For example, five collected points write points 0, 2 and 4. CircularArc
            // is tested before Arc.
            List<int> indices = new List<int>();
            List<Vector2D> points = new List<Vector2D>();
            circularArc.CollectItems(ref points, ref indices, documentBounds);

            writer.Write(LineHeader(boundsText, circularArc.Depth, 0, 0, 0), CultureInfo.InvariantCulture);
            for (int i = 0; i < points.Count; i += 2)
                writer.Write(ResourceStrings.LookupString(-337367599) + FormatPoint(points[i]), CultureInfo.InvariantCulture);
            writer.WriteLine(string.Empty, CultureInfo.InvariantCulture);
            return;
        }

        Arc arc = element as Arc;
        if (arc != null)
        {
            List<int> indices = new List<int>();
            List<Vector2D> points = new List<Vector2D>();
            arc.CollectItems(ref points, ref indices, documentBounds);

            writer.Write(LineHeader(boundsText, arc.Depth, 0, 0, 0), CultureInfo.InvariantCulture);
            for (int i = 0; i < points.Count; i += 2)
                writer.Write(ResourceStrings.LookupString(-337367599) + FormatPoint(points[i]), CultureInfo.InvariantCulture);
            writer.WriteLine(string.Empty, CultureInfo.InvariantCulture);
            return;
        }

        // Reached for any type without a branch above. IncludeElement has a general fallback
        // instead, so a new element type needs a branch added here specifically.
        throw new Exception(ResourceStrings.LookupString(-337265472));
    }

    /// <summary>
    /// Extends bounds by the contour's layout and, when it has edges, grows the box by Thickness on
    /// every side. Because bounds is the shared running box, the growth also covers elements
    /// included earlier. For example, (0,0)-(10,10) with thickness 2 becomes (-2,-2)-(12,12).
    /// </summary>
    private static void IncludeContour(Contour contour, BoundingBox2 bounds)
    {
        contour.CalculateLayout(bounds);

        if (contour.Edges.Count > 0)
        {
            Vector2D min = new Vector2D(bounds.Min.X - contour.Thickness, bounds.Min.Y - contour.Thickness);
            Vector2D max = new Vector2D(bounds.Max.X + contour.Thickness, bounds.Max.Y + contour.Thickness);
            bounds.Include(min);
            bounds.Include(max);
        }
    }

    /// <summary>
    /// Estimates text width. A nonzero LengthOverride is returned as it is; otherwise each
    /// character adds a weight and the total is multiplied by Size. The three looked-up character
    /// sets are checked before IsUpper. For example, "Ab", with neither character in those sets,
    /// gives 0.87 + 0.65 = 1.52, times Size 10 = 15.2. Null Text with no override throws.
    /// </summary>
    private static float MeasureText(PathText text)
    {
        if (text.LengthOverride != 0f)
            return text.LengthOverride;

        float width = 0f;
        for (int i = 0; i < text.Text.Length; i++)
        {
            char c = text.Text[i];
            if (char.IsWhiteSpace(c))
                width += 0.35f;
            else if (ResourceStrings.LookupString(-337264862).Contains(c))
                width += 0.35f;
            else if (ResourceStrings.LookupString(-337264878).Contains(c))
                width += 1f;
            else if (ResourceStrings.LookupString(-337264891).Contains(c))
                width += 1.09f;
            else if (char.IsUpper(c))
                width += 0.87f;
            else
                width += 0.65f;
        }
        return text.Size * width;
    }

    /// <summary>
    /// Builds a box from -width to width in x and from -0.3 × Size to Size in y. Alignment then
    /// narrows x: Left gives 0..width, Right gives -width..0, and Center gives ±width/2. The
    /// corners are rotated by Rotation and moved by Position. For example, width 15.2, Size 10,
    /// Left, no rotation and Position (100,50) give x 100–115.2 and y 47–60.
    /// </summary>
    private static void IncludeText(PathText text, BoundingBox2 bounds)
    {
        float width = MeasureText(text);
        Vector2D bottomLeft = new Vector2D(-width, -text.Size * 0.3);
        Vector2D bottomRight = new Vector2D(width, -text.Size * 0.3);
        Vector2D topLeft = new Vector2D(-width, text.Size);
        Vector2D topRight = new Vector2D(width, text.Size);

        if (text.Alignment == PathText.AlignmentMode.Left)
        {
            bottomLeft.X = 0d;
            topLeft.X = 0d;
        }
        else if (text.Alignment == PathText.AlignmentMode.Center)
        {
            bottomLeft.X *= 0.5;
            bottomRight.X *= 0.5;
            topLeft.X *= 0.5;
            topRight.X *= 0.5;
        }
        else if (text.Alignment == PathText.AlignmentMode.Right)
        {
            bottomRight.X = 0d;
            topRight.X = 0d;
        }

        bottomLeft.Rotate(text.Rotation);
        bottomRight.Rotate(text.Rotation);
        topLeft.Rotate(text.Rotation);
        topRight.Rotate(text.Rotation);

        bounds.Include(text.Position + bottomLeft);
        bounds.Include(text.Position + bottomRight);
        bounds.Include(text.Position + topLeft);
        bounds.Include(text.Position + topRight);
    }

    /// <summary>
    /// Groups recurse into their children, contours and text use the helpers above, and every other
    /// type extends bounds through its own CalculateLayout.
    /// </summary>
    private static void IncludeElement(FormElement element, BoundingBox2 bounds)
    {
        ContourGroup group = element as ContourGroup;
        if (group != null)
        {
            foreach (FormElement child in group.Children)
                IncludeElement(child, bounds);
            return;
        }

        Contour contour = element as Contour;
        if (contour != null)
        {
            IncludeContour(contour, bounds);
            return;
        }

        PathText text = element as PathText;
        if (text != null)
        {
            IncludeText(text, bounds);
            return;
        }

        element.CalculateLayout(bounds);
    }

    /// <summary>
    /// Process subclass that links one tool run to a Task through a TaskCompletionSource and
    /// removes the export temp directory once the run ends.
    /// </summary>
    public sealed class ExternalProcess : Process
    {
        private readonly string _tempPath;
        private readonly string _outputPath;

        /// <summary>
        /// Completed once, by SetResult on success or TrySetException on any failure path.
        /// </summary>
        private readonly TaskCompletionSource<bool> _tcs = new TaskCompletionSource<bool>();

        public ExternalProcess(string tempPath, string outputPath, ProcessStartInfo info)
        {
            _tempPath = tempPath;
            _outputPath = outputPath;
            StartInfo = info;
            // EnableRaisingEvents lets the Process raise Exited when the tool ends.
            EnableRaisingEvents = true;
        }

        public Task GetTask() => _tcs.Task;

        /// <summary>
        /// Sequence: capture output and start, wait with retries and a time limit, delete the temp
        /// directory, then check the exit code, that the output file exists and its first line.
        /// Every exception is caught and placed on the task, so the Task returned by this method
        /// does not fault.
        /// </summary>
        public async Task RunExternalAsync(int retries, double timeLimit)
        {
            try
            {
                // The first whitespace-separated token of the arguments, which is the command
                // token, is used only for error messages.
                string exeName = StartInfo.Arguments.Split()[0];
                StringBuilder outputBuilder = StartWithOutputCapture(this);

                (bool result, WaitResult state) = await WaitForProcessAsync(this, retries, timeLimit);
                WaitForExit();
                if (!result)
                {
                    string message = string.Empty;
                    if (state == WaitResult.TimedOut)
                        message = string.Concat(ResourceStrings.LookupString(-337271940), (timeLimit / 1e6).ToString(), ResourceStrings.LookupString(-337306215));
                    if (state == WaitResult.ExitedEarly)
                        message = string.Concat(ResourceStrings.LookupString(-337271876), retries.ToString(), ResourceStrings.LookupString(-337306151));

                    // Execution continues after the task is faulted, so the temp directory below
                    // is still deleted. Later attempts to complete the task cannot change its
                    // outcome: a SetResult call would throw into the catch, where TrySetException
                    // returns false.
                    _tcs.TrySetException(BuildProcessException(message, outputBuilder.ToString(), exeName, this));
                }

                // The temp directory is deleted before the output checks, so its files are gone
                // even when those checks fail.
                if (Directory.Exists(_tempPath))
                    Directory.Delete(_tempPath, true);

                ThrowOnExitCode(ExitCode, FallbackString, exeName, outputBuilder.ToString());

                // A missing output file fails the task with a looked-up message before
                // ThrowIfErrorFile would try to open it.
                if (!File.Exists(_outputPath))
                    throw new Exception(ResourceStrings.LookupString(-337271934));

                ThrowIfErrorFile(_outputPath);
                _tcs.SetResult(true);
            }
            catch (Exception exception)
            {
                _tcs.TrySetException(exception);
            }
        }
    }

    /// <summary>
    /// Filled by ReadResult. Succeeded starts as true and becomes false on an error keyword or any
    /// parse exception. Sections holds only the sections added by the version and section-start
    /// keywords.
    /// </summary>
    public sealed class ParseResult
    {
        public bool Succeeded;
        public bool HasErrorDetail;
        public string ErrorMessage;
        public string Title;
        public string Subtitle;
        public int Version;
        public List<ResultSection> Sections = new List<ResultSection>();
    }

    /// <summary>
    /// One parsed section. Enabled starts as true and is switched by the disable, name and enable
    /// keywords. The bounds stay null until a bounds or completion keyword sets them, and Size is
    /// set only by the size keyword.
    /// </summary>
    public sealed class ResultSection
    {
        public Tuple<int, int> Size;
        public BoundingBox2 MinBounds;
        public BoundingBox2 MaxBounds;
        public string Name;
        public XElement Node;
        public bool Enabled = true;
    }
}
