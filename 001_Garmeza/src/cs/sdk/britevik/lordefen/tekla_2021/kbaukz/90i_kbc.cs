/*
 * Holds a generic value-or-error result, and detects or installs the WebView2 runtime. Result<T0,
 * T1> stores a flag and both slots; reading the wrong side throws InvalidOperationException, and
 * Bind runs the next step only on success. IsWebView2Installed checks the 64-bit registry in the
 * machine hive, then the user hive, then asks the WebView2 loader. InstallWebView2 downloads an
 * installer to the temp folder, runs it, deletes it and uses a fresh detection check to decide
 * success.
 */
using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Holds either a value or an error.
/// </summary>
internal struct Result<T0, T1>
{
    /// <summary>
    /// True for results made by Ok and false for Fail; a default(Result) therefore reads as an
    /// error holding default(T1).
    /// </summary>
    private readonly bool isOk;
    private readonly T0 value;
    private readonly T1 error;

    private Result(T0 value, T1 error, bool isOk)
    {
        this.value = value;
        this.error = error;
        this.isOk = isOk;
    }

    public T0 GetValue()
    {
        if (this.isOk)
        {
            return this.value;
        }

        throw new InvalidOperationException(ResourceStrings.LookupString(-337367050));
    }

    public T1 GetError()
    {
        if (this.isOk) {
            throw new InvalidOperationException(ResourceStrings.LookupString(-337367127));
        }

        return this.error;
    }

    public bool IsOk()
    {
        return this.isOk;
    }

    public bool IsError()
    {
        return !this.isOk;
    }

    public static Result<T0, T1> Ok(T0 value)
    {
        return new Result<T0, T1>(value, default(T1), true);
    }

    public static Result<T0, T1> Fail(T1 error)
    {
        return new Result<T0, T1>(default(T0), error, false);
    }

    public Result<R, T1> Bind<R>(Func<T0, Result<R, T1>> next)
    {
        if (!this.isOk) {
            // A failure is rewrapped with the new value type R and keeps its original error, so
            // next is never called.
            return new Result<R, T1>(default(R), this.GetError(), false);
        }

        return next(this.GetValue());
    }

    public Optional2<T1> Bind(Func<T0, Optional2<T1>> next)
    {
        if (!this.isOk)
        {
            return new Optional2<T1>(this.GetError(), false);
        }

        return next(this.GetValue());
    }

    /// <summary>
    /// On success the Optional2 carries default(T1) with a true flag; on failure it carries the
    /// error with a false flag.
    /// </summary>
    public Optional2<T1> ToOptional()
    {
        if (this.isOk) {
            return new Optional2<T1>(default(T1), true);
        }

        return new Optional2<T1>(this.GetError(), false);
    }

    /// <summary>
    /// These implicit conversions let code hand over a plain T0 or T1 where a Result is expected,
    /// going through Ok or Fail.
    /// </summary>
    public static implicit operator Result<T0, T1>(T0 value)
    {
        return Ok(value);
    }

    public static implicit operator Result<T0, T1>(T1 error)
    {
        return Fail(error);
    }
}

/// <summary>
/// Provides WebView2 runtime detection and installation functionality.
/// </summary>
public static partial class WebView2Setup
{
    private static string machineClientKeyPath = ResourceStrings.LookupString(-337269977);
    private static string userClientKeyPath = ResourceStrings.LookupString(-337269946);

    /// <summary>
    /// Checks if WebView2 runtime is installed on the system.
    /// </summary>
    public static bool IsWebView2Installed()
    {
        bool installed = false;

        // The Registry64 view is opened explicitly, so a 32-bit process still reads the 64-bit
        // keys.
        using (var machineKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64))
        using (var machineClientKey = machineKey.OpenSubKey(machineClientKeyPath))
        {
            // A missing key, a missing value or an empty value all count as not installed.
            installed = machineClientKey != null && 
                machineClientKey.GetValue(ResourceStrings.LookupString(-337269775)) != null && 
                machineClientKey.GetValue(ResourceStrings.LookupString(-337269775)).ToString() != string.Empty;
        }

        if (!installed) {
            using (var userKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, Microsoft.Win32.RegistryView.Registry64))
            using (var userClientKey = userKey.OpenSubKey(userClientKeyPath))
            {
                installed = userClientKey != null && 
                    userClientKey.GetValue(ResourceStrings.LookupString(-337269775)) != null && 
                    userClientKey.GetValue(ResourceStrings.LookupString(-337269775)).ToString() != string.Empty;
            }
        }

        if (!installed) {
            // As a last check the loader is asked for the available browser version; any
            // exception, not only a missing runtime, counts as not installed.
            try
            {
                Microsoft.Web.WebView2.Core.CoreWebView2Environment.GetAvailableBrowserVersionString(null);
                installed = true;
            }
            catch (Exception)
            {
                installed = false;
            }
        }

        return installed;
    }

    /// <summary>
    /// Downloads and installs the WebView2 runtime silently.
    /// </summary>
    public static bool InstallWebView2(Action<string, Exception> report)
    {
        try
        {
            var tempPath = Path.GetTempPath();
            var fileName = ResourceStrings.LookupString(-337269782);
            // Random.Next excludes its upper bound, so the suffix is a six-digit number from
            // 100000 to 999998, which makes it less likely that two runs pick the same temp path.
            var suffix = new Random().Next(100000, 999999);
            var setupPath = tempPath + fileName + suffix.ToString() + ResourceStrings.LookupString(-337269808);
            int exitCode;

            using (var client = new System.Net.WebClient())
            {
                try
                {
                    try
                    {
                        client.DownloadFile(new Uri(ResourceStrings.LookupString(-337269813)), setupPath);

                        var process = Process.Start(new ProcessStartInfo
                        {
                            UseShellExecute = true,
                            FileName = setupPath
                        });

                        // Blocks until the installer exits, with no timeout.
                        process.WaitForExit();
                        exitCode = process.ExitCode;
                    }
                    catch (Exception inner)
                    {
                        // Download and launch failures are wrapped so that the outer handler can
                        // tell them apart and open the manual download page.
                        throw new WebView2InstallException(ResourceStrings.LookupString(-337270253), inner);
                    }
                }
                finally
                {
                    // Runs whether the install worked or threw, so the downloaded installer is
                    // removed from the temp folder in both cases.
                    if (System.IO.File.Exists(setupPath))
                    {
                        System.IO.File.Delete(setupPath);
                    }
                }
            }

            // Success is decided by running detection again, not by the exit code, which appears
            // only in the failure report.
            if (!IsWebView2Installed())
            {
                OpenDownloadPage();
                var detail = string.Format(ResourceStrings.LookupString(-337270157), exitCode);

                report(ResourceStrings.LookupString(-337270175) + detail, null);
                return false;
            }
        }
        catch (WebView2InstallException ex) {
            report(ResourceStrings.LookupString(-337270109) + ex.InnerException?.Message + ResourceStrings.LookupString(-337270035), ex);
            OpenDownloadPage();
            return false;
        }
        catch (Exception ex)
        {
            // Other failures, such as an error thrown by the re-check itself, are reported without
            // opening the download page.
            report(ResourceStrings.LookupString(-337270068) + ex.Message, ex);
            return false;
        }

        return true;
    }

    private static void OpenDownloadPage()
    {
        Process.Start(new ProcessStartInfo{
            FileName = ResourceStrings.LookupString(-337271525),
            UseShellExecute = true,
        });
    }
}
