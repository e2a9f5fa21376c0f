/*
 * Decides whether the caller may go on, based on whether the WebView2 runtime is present. If it is
 * missing, the user is asked to install it; a No answer returns false, otherwise the result of the
 * download-and-install attempt is returned.
 */
using System;

public static class ErrorReportGate
{
	public static bool ShouldReportError()
	{
		if (WebView2Installer.IsRuntimeInstalled())
		{
			return true;
		}
		string message = Logger.LogError(StringPool.GetString(744397226), null).Message;
		// A null prompt result becomes the enum's default value, so it stops the install only if
		// that default is No.
		if (MessageBoxService.ShowPrompt(message, StringPool.GetString(744384002), DialogButtons.YesNo, AlertIcon.Asterisk).GetValueOrDefault() == DialogResult.No)
		{
			return false;
		}
		Action<string, Exception> errorHandler = (string text, Exception exception) => Logger.LogFatal(text, exception);
		return WebView2Installer.DownloadAndInstall(errorHandler);
	}
}
