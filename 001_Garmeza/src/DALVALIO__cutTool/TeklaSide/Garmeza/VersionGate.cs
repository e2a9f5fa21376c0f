/*
 * Checks the running plugin version against version keys from the remote configuration and uses
 * message boxes to decide whether the plugin may continue. LoadStatus fetches the sources, and
 * ResolveStatus maps the version to an outcome. CheckVersion shows the dialog for that outcome and
 * returns true for Valid, or for Outdated when the download link is not opened.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Calbedex.Plugins.Core.Validation.VersionValidation;

internal static class VersionGate
{
	/// <summary>
	/// Any exception from starting the shell process is caught and ignored, so no exception leaves
	/// this method.
	/// </summary>
	private static void OpenUrl(string url)
	{
		try
		{
			if (string.IsNullOrEmpty(url))
			{
				return;
			}
			Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
		}
		catch
		{
		}
	}

	public static bool CheckVersion(string url)
	{
		return CheckVersion(ValidationState.GetPluginVersion(), url);
	}

	public static bool CheckVersion(PluginVersion version, string url)
	{
		ValidationResult2 status = LoadStatus(version);
		switch (status.GetOutcome())
		{
			// An outdated version may still run: only choosing OK with a non-empty link returns
			// false; otherwise the switch falls through to the final return, which gives true.
			case ValidationOutcome.Outdated:
			{
				string message = MessageCatalog.FromItemList(new MessageCatalog.IMessage[] { MessageCatalog.UpdateAvailable, MessageCatalog.DownloadPrompt }).ToPlainText();
				string caption = MessageCatalog.UpdateCaption.ToPlainText();
				if (MessageBoxHelper.QueryValue(message, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation).Equals(DialogResult.OK) && !string.IsNullOrEmpty(url))
				{
					OpenUrl(url);
					return false;
				}
				break;
			}
			// Unsupported returns false whether or not the link is opened.
			case ValidationOutcome.Unsupported:
			{
				string message = MessageCatalog.FromItemList(new MessageCatalog.IMessage[] { MessageCatalog.FromPluginVersion(version), MessageCatalog.DownloadPrompt }).ToPlainText();
				string caption = MessageCatalog.UnsupportedCaption.ToPlainText();
				if (MessageBoxHelper.QueryValue(message, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation).Equals(DialogResult.OK) && !string.IsNullOrEmpty(url))
				{
					OpenUrl(url);
				}
				return false;
			}
			case ValidationOutcome.Unavailable:
			{
				string message = MessageCatalog.VersionCheckFailed.ToPlainText();
				string caption = MessageCatalog.ErrorCaption.ToPlainText();
				MessageBoxHelper.QueryValue(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
		}
		return status.GetOutcome() == ValidationOutcome.Valid || status.GetOutcome() == ValidationOutcome.Outdated;
	}

	public static ValidationResult2 LoadStatus()
	{
		return LoadStatus(ValidationState.GetPluginVersion());
	}

	public static ValidationResult2 LoadStatus(PluginVersion version)
	{
		return ResolveStatus(version, RemoteConfigProvider.GetSources());
	}

	public static ValidationResult2 ResolveStatus(PluginVersion version, IReadOnlyList<PluginVersionKey> sources)
	{
		// Empty sources are checked before the version, so having no sources reports Unavailable
		// even when the version is invalid.
		if (sources.Count == 0)
		{
			return new ValidationResult2(ValidationOutcome.Unavailable);
		}
		if (version == null || !version.IsValid)
		{
			Logger.LogError(string.Format(ResourceStrings.LookupString(-337323264), version), null);
			return new ValidationResult2(ValidationOutcome.Unsupported);
		}
		// Matches by ==. A matching key with IsEnabled false yields Valid, one with IsEnabled true
		// yields Outdated, and no match yields Unsupported.
		PluginVersionKey match = sources.FirstOrDefault(key => key.Version == version);
		if (match != null)
		{
			if (!match.IsEnabled)
			{
				return new ValidationResult2(ValidationOutcome.Valid);
			}
			return new ValidationResult2(ValidationOutcome.Outdated);
		}
		return new ValidationResult2(ValidationOutcome.Unsupported);
	}
}
