/*
 * Launches an external tool from the application's base directory with a hidden window and
 * captured standard output. It then polls the tool every 250 ms until it exits, killing it if its
 * paged memory exceeds a limit or a deadline passes. RunProcess ties these together:
 * StartWithOutputCapture starts the process and buffers its output, WaitForProcess polls through
 * CheckMemoryUsageRate, and a kill or a nonzero exit code becomes an exception. That exception's
 * message can include an error line picked from the captured output. Temporary directories go
 * under CustomTempPath or the system temp folder, and two StreamReader subclasses delete their
 * file or its folder when disposed.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;

/// <summary>
/// 外部のコンバートツールを起動し、実行状態を監視する処理
/// </summary>
internal partial class ProcessRunner
{
    // ---------------------------------------------------------------------
    // プロパティ
    // ---------------------------------------------------------------------

    // 変換用一時フォルダのパス（未設定の場合はシステムの一時フォルダを使用する）
    public static string CustomTempPath = null;

    // ---------------------------------------------------------------------
    // メソッド
    // ---------------------------------------------------------------------

    /// <summary>
    /// 一時フォルダのルートパスを取得する
    /// </summary>
    /// <returns>一時フォルダのルートパス</returns>
    private static string GetTempRoot()
    {
        // The static field is read on every call, so setting CustomTempPath changes where later
        // temp directories are created; null falls back to the system temp folder.
        return CustomTempPath ?? global::System.IO.Path.GetTempPath();
    }

    #region プロセス実行
    //////////////////////////////
    /// プロセス実行           ///
    //////////////////////////////

    /// <summary>
    /// プロセスの実行完了を待ち、必要に応じてプロセスを強制終了する
    /// </summary>
    /// <param name="process">プロセス情報</param>
    /// <param name="timeOutSec">実行を許可する時間(秒)</param>
    /// <param name="exitCondition">プロセスを強制終了するメモリ使用量の上限</param>
    /// <param name="abr">プロセスの強制終了の理由</param>
    /// <returns>プロセスが正常に終了した場合はtrue</returns>
    public static bool WaitForProcess(global::System.Diagnostics.Process process, int timeOutSec, double exitCondition, out WaitResult abr)
    {
        // The out parameter must be assigned before any return, including the early return when
        // the process has already exited.
        abr = WaitResult.None;
        // 強制終了する時間を計算
        System.DateTime end = global::System.DateTime.Now.AddSeconds(timeOutSec);
        // プロセス実行時間の監視
        for (;;)
        {
            // プロセスが終了している場合
            if (process.HasExited)
            {
                // Exit is checked before the limits, so a process that ended on its own counts as
                // success even if the deadline has just passed.
                return true;
            }
            // For example, timeOutSec 60 sets the deadline 60 s after entry, and with the 250 ms
            // sleep the limits are checked about four times a second until then.
            abr = CheckMemoryUsageRate(process, end, exitCondition);

            // プロセスを強制終了した場合
            if(abr != WaitResult.None)
            {
                // False means a kill was attempted; the process may not have finished exiting yet,
                // so RunProcess still calls WaitForExit.
                return false;
            }
            // プロセスが生きていたら、0.25秒のウェイトを行う
            global::System.Threading.Thread.Sleep(250);
        }
    }

    /// <summary>
    /// プロセスの実行完了を待ち、必要に応じてプロセスを強制終了する(非同期処理)
    /// </summary>
    /// <param name="process">プロセス情報</param>
    /// <param name="timeOutSec">実行を許可する時間(秒)</param>
    /// <param name="exitCondition">プロセスを強制終了するメモリ使用量の上限</param>
    /// <returns>
    /// プロセス完了状態、プロセスの強制終了の理由のタプル
    /// </returns>
    public static async Task<(bool, WaitResult)> WaitForProcessAsync(global::System.Diagnostics.Process process, int timeOutSec, double exitCondition)
    {
        // 強制終了する時間を計算
        System.DateTime end = global::System.DateTime.Now.AddSeconds(timeOutSec);
        // プロセス実行時間の監視
        while (true)
        {
            // プロセスが終了した場合は完了
            if (process.HasExited)
            {
                return (true, WaitResult.None);
            }

            // Same polling as WaitForProcess, but it yields with Task.Delay instead of blocking
            // the thread and returns the reason in a tuple, since async methods cannot have out
            // parameters.
            var abortFlagObj = CheckMemoryUsageRate(process, end, exitCondition);

            //プロセスを強制終了した場合
            if (abortFlagObj != WaitResult.None)
            {
                return (false, abortFlagObj);
            }

            // プロセスが生きていたら、0.25秒のウェイトを行う
            await Task.Delay(250);
        }
    }

    /// <summary>
    /// プロセスのメモリ使用量と実行時間を監視する
    /// (プロセスの実行情報を更新する為process.Refresh()を実行している)
    /// タイムアウト、最大メモリ使用量を超えるとプロセスを強制終了する
    /// </summary>
    /// <param name="process">プロセス情報</param>
    /// <param name="end">処理終了時間</param>
    /// <param name="exitCondition">プロセスを強制終了するメモリ使用量の上限</param>
    /// <returns>プロセスの強制終了の理由</returns>
    private static WaitResult CheckMemoryUsageRate(Process process, DateTime end, double exitCondition)
    {
        // メモリ使用量の確認
        try
        {
            // Process caches its property values, so without Refresh the memory reading would stay
            // at its first value; if Refresh or the read throws, the memory check is skipped and
            // only the time check runs.
            process.Refresh();
            // exitCondition is in bytes: with 2e9 the tool is killed once its paged memory exceeds
            // 2,000,000,000 bytes.
            if (process.PagedMemorySize64 > exitCondition)
            {
                try
                {
                    // Kill throws if the process has already exited; that is ignored and Memory is
                    // still reported.
                    process.Kill();
                }
                catch
                { }
                return WaitResult.Memory;
            }
        }
        catch
        { }

        // 処理時間の確認
        if (DateTime.Now >= end)
        {
            // The time check comes after the memory check, so when both limits are exceeded in the
            // same poll the reason is Memory.
            try
            {
                process.Kill();
            }
            catch
            { }
            return WaitResult.Time;
        }
        // None tells both wait loops to keep polling.
        return WaitResult.None;
    }

    /// <summary>
    /// プロセスの失敗情報を生成する
    /// </summary>
    /// <param name="message">エラーメッセージ</param>
    /// <param name="errorText">プロセスの標準出力</param>
    /// <param name="args">プロセス起動引数</param>
    /// <param name="process">プロセス情報</param>
    /// <returns>失敗情報</returns>
    protected static ProcessException BuildProcessException(string message, string errorText, string args, Process process)
    {
        // The detail text is appended to message with no separator, so any spacing must come from
        // the resource strings.
        string message1 = GetErrorMessage(args, errorText);
        TimeSpan t = process.TotalProcessorTime;
        // The cast truncates, so 12.9 CPU seconds is stored as 12.
        var seconds = (long)t.TotalSeconds;
        return new ProcessException(message + message1, seconds);
    }

    /// <summary>
    /// エラーメッセージを生成する
    /// </summary>
    /// <param name="args">コマンド実行時の引数</param>
    /// <param name="message">プロセスの標準出力</param>
    /// <returns>生成したエラーメッセージ</returns>
    private static string GetErrorMessage(string args, string message)
    {
        // Header text with the tool's first argument placed between two fixed resource strings.
        string message1 = ResourceStrings.LookupString(-337313208) + args + ResourceStrings.LookupString(-337313103);
        // Default detail, kept when no output line matches the marker.
        string message1b = ResourceStrings.LookupString(-337313110);

        // 標準出力からエラー内容の取得
        // 標準出力がnullであった場合は処理を行わない
        if (message != null)
        {
            // 標準出力内容を行ごとに分割して処理
            foreach (string line in message.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // エラー行である場合にメッセージとして置き換える
                if (line.StartsWith(ResourceStrings.LookupString(-337313139)))
                {
                    // Each matching line replaces the previous one, so the last match wins;
                    // because output was split only on '\n', a line may keep a trailing '\r'.
                    message1b = line;
                }
            }
        }
        message1 = $"{message1}{message1b}";
        return message1;
    }

    /// <summary>
    /// 起動情報を生成する
    /// </summary>
    /// <param name="args">起動引数</param>
    /// <param name="toolName">ツール名</param>
    /// <param name="verb">起動アクション名</param>
    /// <returns>生成した起動情報</returns>
    protected static ProcessStartInfo CreateStartInfo(string args, string toolName, string verb)
    {
        var startInfo = new ProcessStartInfo();
        startInfo.CreateNoWindow = true;
        // Shell execute must be off for standard output to be redirected.
        startInfo.UseShellExecute = false;
        // The tool is resolved against the application's base directory, not the working directory
        // or PATH.
        startInfo.FileName = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, toolName);
        startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
        startInfo.Arguments = args;
        startInfo.Verb = verb;
        startInfo.RedirectStandardOutput = true;
        return startInfo;
    }

    /// <summary>
    /// プロセスを起動し、標準出力の取得を開始する
    /// </summary>
    /// <param name="proc">プロセス情報</param>
    /// <returns>標準出力</returns>
    protected static StringBuilder StartWithOutputCapture(Process proc)
    {
        StringBuilder sbText = new StringBuilder();
        // The handler is attached before Start so no early line is missed; a null Data marks the
        // end of the stream and is not appended.
        proc.OutputDataReceived += (sender, e) =>
        {
            if (e.Data != null)
            {
                sbText.AppendLine(e.Data);
            }
        };

        proc.Start();

        // 処理の待機は呼び出し元で実施しているのでここでは取得処理を非同期で開始する
        proc.BeginOutputReadLine();
        // The builder keeps filling asynchronously after this returns, so reading it before the
        // process exits can give partial output.
        return sbText;
    }

    /// <summary>
    /// プロセスの終了コードをチェックし、失敗の場合は例外を送出する
    /// </summary>
    /// <param name="exitCode">終了コード</param>
    /// <param name="title">メッセージの先頭に表示する文言</param>
    /// <param name="args">起動引数</param>
    /// <param name="errorText">標準出力内容</param>
    protected static void ThrowOnExitCode(int exitCode, string title, string args, string errorText)
    {
        string errorMessage;

        // Zero is the only exit code treated as success.
        if (exitCode == 0)
        {
            return;
        }

        // エラー内容を分類します
        if (exitCode == 10)
        {
            // Codes 10 and 11 throw with the title and a fixed message, without the output detail.
            throw new System.Exception(title + ResourceStrings.LookupString(-337313030));
        }
        else if (exitCode == 11)
        {
            throw new System.Exception(title + ResourceStrings.LookupString(-337306308));
        }
        else if (exitCode == unchecked((int)0xC0000005))
        {
            // This code throws NotSupportedException with a fixed message, without the title or
            // output detail.
            throw new System.NotSupportedException(ResourceStrings.LookupString(-337306346));
        }
        else
        {
            errorMessage = title + ResourceStrings.LookupString(-337306261) + exitCode.ToString();
        }

        // Only unrecognised codes reach here, so only they carry the argument and output detail
        // built by GetErrorMessage.
        errorMessage += GetErrorMessage(args, errorText);
        throw new System.Exception(errorMessage);
    }

    /// <summary>
    /// コンバートツールを実行する
    /// </summary>
    /// <param name="startInfo">起動情報</param>
    /// <param name="timeOutSec">処理制限時間(秒)</param>
    /// <param name="exitCondition">メモリ使用量の上限</param>
    /// <param name="title">呼び出し元処理名</param>
    protected static void RunProcess(ProcessStartInfo startInfo, int timeOutSec, double exitCondition, string title)
    {
        try
        {
            global::System.Diagnostics.Process proc = new global::System.Diagnostics.Process();
            proc.StartInfo = startInfo;
            // This is the first whitespace-separated token of Arguments, not FileName, and it
            // serves only as the args text in error messages.
            string toolName = startInfo.Arguments.Split()[0];
            // 標準出力を非同期で取得する
            var strBuilder = StartWithOutputCapture(proc);
            string message = string.Empty;
            // プロセス完了、もしくはプロセス終了理由を受け取る
            if (!WaitForProcess(proc, timeOutSec, exitCondition, out var abort))
            {
                // Waiting after a kill lets ExitCode and TotalProcessorTime be read and the
                // remaining output arrive before the exception is built.
                proc.WaitForExit();

                // メモリ使用量超過の場合に表示するメッセージ
                if (abort == WaitResult.Memory)
                {
                    // The limit is shown divided by 1e6, so 2e9 bytes appears as 2000.
                    message = title + ResourceStrings.LookupString(-337306286) + (exitCondition / 1e6).ToString() + ResourceStrings.LookupString(-337306215);
                }

                // 処理時間超過の場合に表示するメッセージ
                if (abort == WaitResult.Time)
                {
                    // The message shows the allowed seconds as passed in.
                    message = title + ResourceStrings.LookupString(-337306228) + timeOutSec.ToString() + ResourceStrings.LookupString(-337306151);
                }

                // プロセスの内容とプロセス起動情報からエラーオブジェクトを構築
                throw BuildProcessException(message, strBuilder.ToString(), toolName, proc);
            }

            // プロセス完了を待つ
            proc.WaitForExit();

            // プロセスの実行結果をチェックします
            ThrowOnExitCode(proc.ExitCode, title, toolName, strBuilder.ToString());
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// プロセスを起動する
    /// </summary>
    /// <param name="args">プロセス起動情報</param>
    /// <returns>起動したプロセス</returns>
    protected static global::System.Diagnostics.Process StartProcess(ProcessStartInfo args)
    {
        try
        {
            return Process.Start(args);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    #endregion

    #region 引数・一時フォルダ
    //////////////////////////////
    /// 引数・一時フォルダ     ///
    //////////////////////////////
    /// <summary>
    /// コマンド引数を囲み文字で囲む
    /// </summary>
    /// <param name="args">入力文字列</param>
    /// <returns>囲み文字で囲んだ文字列</returns>
    protected static string QuoteArgument(string args)
    {
        // The same resource string is used as both the opening and the closing character.
        var separator = ResourceStrings.LookupString(-337301753);
        return separator + args + ResourceStrings.LookupString(-337301753);
    }

    /// <summary>
    /// 一時ディレクトリを作成し、その中の出力ファイルパスを生成
    /// </summary>
    /// <returns>出力ファイルパス</returns>
    protected static string CreateTempWorkspace()
    {
        // Up to ten random names are tried; an attempt that throws is ignored and a new name is
        // generated.
        var randomFileName = string.Empty;
        var count = 10;
        for (int i = 0; i < count; i++)
        {
            try
            {
                // GetRandomFileName only builds a random name, and the directory itself is created
                // on the next lines.
                var temp = global::System.IO.Path.Combine(GetTempRoot(), global::System.IO.Path.GetRandomFileName());
                randomFileName = temp;
                global::System.IO.Directory.CreateDirectory(randomFileName);
                break;
            }
            catch
            {
            }
        }

        // A fixed file name from the resources is appended inside the new folder, but the file
        // itself is not created here.
        return global::System.IO.Path.Combine(randomFileName, ResourceStrings.LookupString(-337306157));
    }

    /// <summary>
    /// 一時ディレクトリを作成する
    /// </summary>
    /// <returns>一時ディレクトリパス</returns>
    protected static string CreateTempDirectory()
    {
        // Same retry loop as CreateTempWorkspace, but it returns the folder path itself.
        var tempDir = string.Empty;

        // 一時ディレクトリ作成に失敗した場合は10回を上限に再実行する
        var count = 10;

        for (int i = 0; i < count; i++)
        {
            try
            {
                var temp = global::System.IO.Path.Combine(GetTempRoot(), global::System.IO.Path.GetRandomFileName());
                tempDir = temp;
                global::System.IO.Directory.CreateDirectory(tempDir);
                break;
            }
            catch
            {
            }
        }

        return tempDir;
    }
    #endregion

    #region プロセス失敗情報

    // プロセスの実行失敗を通知する
    public sealed class ProcessException : Exception
    {
        // プロセスが使用したCPU秒数
        public long CpuSeconds;

        // infoで渡した文字列をメッセージとする
        public ProcessException(string message, long cpuSeconds) : base(message)
        {
            // Stored so callers and ToString can report how much CPU time the tool used before
            // failing.
            CpuSeconds = cpuSeconds;
        }

        // エラー時の文言を返します
        public override string ToString()
        {
            // The CPU seconds come before base.ToString, which adds the type, message and stack
            // trace.
            var message = ResourceStrings.LookupString(-337313180) +
                                    CpuSeconds.ToString() +
                                    ResourceStrings.LookupString(-337313195) +
                                    base.ToString();
            return message;
        }
    }
    #endregion

    /// <summary>
    /// 閉じる際にファイルのあるディレクトリを削除するリーダー
    /// </summary>
    public sealed class TempDirectoryReader : System.IO.StreamReader
    {
        public TempDirectoryReader(string path) : base(path)
        {
        }

        public TempDirectoryReader(string path, System.Text.Encoding encoding) : base(path, encoding)
        {
        }

        /// <summary>
        /// ストリームを閉じ、ディレクトリを削除する
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The path is captured before base.Dispose, because the base stream is unavailable
            // afterwards.
            var folder = (BaseStream as System.IO.FileStream)?.Name;
            base.Dispose(disposing);
            try
            {
                // The parent folder of the read file is deleted with everything in it, matching
                // the folder-plus-file layout that CreateTempWorkspace returns.
                var temp = global::System.IO.Path.GetDirectoryName(folder);
                bool recursive = true;
                // Failures are ignored; on a second Dispose the path is null, so GetDirectoryName
                // returns null and Delete throws, and that is swallowed as well.
                global::System.IO.Directory.Delete(temp, recursive);
            }
            catch
            { }
        }
    }

    /// <summary>
    /// 閉じる際にファイルを削除するリーダー
    /// </summary>
    protected sealed class TempFileReader : System.IO.StreamReader
    {
        public TempFileReader(string path) : base(path)
        {
        }

        /// <summary>
        /// ストリームを閉じ、ファイルを削除する
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The file name is read before disposing, since the stream can no longer be queried
            // once it is closed.
            var file = (BaseStream as System.IO.FileStream)?.Name;
            base.Dispose(disposing);

            try
            {
                string fileName = file;
                // Delete errors are ignored, for example when the file is already gone or still
                // locked elsewhere.
                global::System.IO.File.Delete(fileName);
            }
            catch
            { }
        }
    }
}
