/*
 * Checks whether the WebView2 runtime is present and can install it when it is not. Installing
 * downloads an installer to the temp folder, runs it and waits for it to exit, deletes the file,
 * then checks again. Success is judged by that second check, not by the installer's exit code.
 * Failures are passed to the caller's report callback, and some of them also open a fallback page.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using Microsoft.Win32;
using Microsoft.Web.WebView2.Core;

public static partial class WebView2Installer {
  /// <summary>
  /// Subkey paths, read through the 64-bit registry view of LocalMachine (machine path) and
  /// CurrentUser (user path).
  /// </summary>
  private static string machineRegistryPath = StringPool.GetString(744448086);
  private static string userRegistryPath = StringPool.GetString(744448185);

  /// <summary>
  /// Tries three checks in order and stops at the first success: the machine registry key, the user
  /// registry key, then asking the WebView2 loader for a version string. A registry entry counts
  /// only if the value exists and its text is not empty.
  /// </summary>
  public static bool IsRuntimeInstalled() {
    bool installed = false;
    using (RegistryKey machineKey = RegistryKey.OpenBaseKey(RegistryHive
                                      .LocalMachine, RegistryView.Registry64)) {
      using (RegistryKey runtimeKey = machineKey.OpenSubKey(machineRegistryPath)) {
        installed = runtimeKey != null &&
                    runtimeKey.GetValue(StringPool.GetString(744448228)) != null &&
                    !(runtimeKey.GetValue(StringPool.GetString(744448228))
                        .ToString()
                      == string.Empty);
      }
    }

    if (!installed) {
      using (RegistryKey userKey = RegistryKey.OpenBaseKey(RegistryHive
                                     .CurrentUser
                                   , RegistryView.Registry64)) {
        using (RegistryKey runtimeKey = userKey.OpenSubKey(userRegistryPath)) {
          installed = runtimeKey != null &&
                      runtimeKey.GetValue(StringPool.GetString(744448228)) != null &&
                      !(runtimeKey.GetValue(StringPool.GetString(744448228)).ToString()
                        == string.Empty);
        }
      }
    }

    // Any exception from the version query is taken to mean no runtime is available.
    if (!installed)
      try {
        CoreWebView2Environment
           .GetAvailableBrowserVersionString();
        installed = true;
      } catch (Exception) {
        installed = false;
      }

    return installed;
  }

  public static bool DownloadAndInstall(Action<string, Exception> report) {
    try {
      string tempPath = Path.GetTempPath();
      string filePrefix = StringPool.GetString(744448285);
      Random random = new Random();
      // A six-digit random suffix lowers the chance of reusing a file name left by an earlier run.
      int    suffix = random.Next(100000, 999999);

      string installerPath = tempPath + filePrefix + suffix + StringPool.GetString(744448263);
      int exitCode;
      using (WebClient webClient = new WebClient()) {
        try {
          string address = StringPool.GetString(744448314);
          Uri webAddress = new Uri(address);

          webClient.DownloadFile(webAddress, installerPath);

          // Blocks until the installer exits. The exit code is used only in the failure message.
          Process process =
              Process.Start(new ProcessStartInfo {
                                FileName = installerPath, UseShellExecute = true
                            });
          process.WaitForExit();
          exitCode = process.ExitCode;
        } catch (Exception inner) {
          // Download or launch failures are wrapped so the outer handler can report the inner
          // message and open the fallback page.
          throw new InstallerException(StringPool.GetString(744448322), inner);
        } finally {
          // Removes the installer whether the run succeeded or threw.
          if (File.Exists(installerPath)) File.Delete(installerPath);
        }
      }

      // Success is re-checked through IsRuntimeInstalled, so a zero exit code alone does not
      // count.
      if (!IsRuntimeInstalled()) {
        OpenFallbackPage();
        string detail = string.Format(StringPool.GetString(744448354)
                                    , exitCode);
        report(StringPool.GetString(744448404) + detail, null);
        return false;
      }
    } catch (InstallerException installerException) {
      report(StringPool.GetString(744448466) + installerException.InnerException?
                                                 .Message +
             StringPool.GetString(744448480)
           , installerException);
      OpenFallbackPage();
      return false;
    } catch (Exception exception) {
      report(StringPool.GetString(744451587) + exception.Message
           , exception);
      return false;
    }

    return true;
  }

  private static void OpenFallbackPage() {
    Process process = Process.Start(new ProcessStartInfo {
                                        FileName = StringPool.GetString(744451658),
                                        UseShellExecute = true
                                    });
  }
}
