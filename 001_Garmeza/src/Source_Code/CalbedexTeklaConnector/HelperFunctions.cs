/*
 * Connects localization setup to the program's logger and project configuration, and converts
 * between NamedPair and KeyValueStringString in both directions, passing null through.
 */
using System;
using Calbedex.Plugins.Core.Client.Shared.Models;

internal static class KeyValueConverter
{
	public static void RegisterHandler(string localFileFullName, LongId additionalProperty, IProjectRepository reportRemarksWpfWindow, bool autoClose)
	{
		// The callback ignores both string arguments and reads the configuration afresh on every
		// call, returning its code and label as a NamedPair.
		Func<string, string, NamedPair> func = delegate(string first, string second)
		{
			ConfigPayload configPayload = reportRemarksWpfWindow.GetConfig();
			return ToKeyValueModel(new KeyValueStringString(configPayload.GetCode(), configPayload.GetLabel()));
		};
		LocalizationManager.SetErrorHandler(delegate(string logMessage, Exception e)
		{
			Logger.LogError(logMessage, e);
		});
		LocalizationManager.SetLogHandler(delegate(string logMessage)
		{
			Logger.LogInfo(logMessage, null);
		});
		LocalizationManager.SetLanguage(localFileFullName, string.Empty, "My_File_Type_Name", func, autoClose);
	}

	/// <summary>
	/// A null pair gives null; otherwise Key and Value are copied into a new NamedPair.
	/// </summary>
	public static NamedPair ToKeyValueModel(this KeyValueStringString pair)
	{
		if (pair == null)
		{
			return null;
		}
		return new NamedPair
		{
			Key = pair.Key,
			Value = pair.Value
		};
	}

	public static KeyValueStringString ToKeyValueString(this NamedPair pair)
	{
		if (pair != null)
		{
			return new KeyValueStringString(pair.Key, pair.Value);
		}
		return null;
	}
}
