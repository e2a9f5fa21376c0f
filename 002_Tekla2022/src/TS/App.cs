/*
 * Registers a sequence of command types against one endpoint and reports progress on the console.
 * RunUploadCommands calls aqo.lbu once per command type, passing a name from StringPool and the
 * endpoint, and prints a line before each call; RunClientUpload does this once through aqo.lbv.
 * The calls run in order, so an exception skips all later ones. Both handlers print the exception
 * details and then rethrow.
 */
using System;
using System.Diagnostics;
using Calbedex.Plugins.Core.Upload.RPC.ClientServices;
using Calbedex.Plugins.Core.Upload.RPC.Commands;

internal static class UploadCommandRunner
{
	public static void  RunUploadCommands(string endpoint)  {
		Console.WriteLine(StringPool.GetString(744373447));
		try {
			string header=
				StringPool.GetString(744421025);
			Console.WriteLine(header);
			string target=StringPool.GetString(744373530)+endpoint;
			Console.WriteLine(target);
			string uploadName=
				StringPool.GetString(744373545);
			string uploadEndpoint=endpoint;
			// The command set is chosen by the type argument, and the printed line before each
			// call shows how far registration got before a failure.
			aqo.lbu<UploadServiceCommands>(
				uploadName,uploadEndpoint);
			Console.WriteLine(StringPool.GetString(744373589)+endpoint);
			aqo.lbu<BuildingSelectorCommands>(StringPool.GetString(744373663),endpoint);
			Console.WriteLine(StringPool.GetString(744373633)+endpoint);
			aqo.lbu<BuildingSelectorFMCommands>(StringPool.GetString(744373705),endpoint);
			Console.WriteLine(StringPool.GetString(744373737)+endpoint);
			aqo.lbu<IFCConfigurationServiceCommands>(StringPool.GetString(744372778),endpoint);
			Console.WriteLine(StringPool.GetString(744372821)+endpoint);
			aqo.lbu<DisciplineMappingServiceCommands>(StringPool.GetString(744372887),endpoint);
			Console.WriteLine(StringPool.GetString(744372918)+endpoint);
			aqo.lbu<PropertyMappingServiceCommands>(StringPool.GetString(744372986),endpoint);
			Console.WriteLine(StringPool.GetString(744373023)+endpoint);
			aqo.lbu<LevelMappingServiceCommands>(StringPool.GetString(744373028),endpoint);
			Console.WriteLine(StringPool.GetString(744373530)+endpoint);
			aqo.lbu<LocalFileMappingServiceCommands>(StringPool.GetString(744373066),endpoint);
			Console.WriteLine(StringPool.GetString(744373100)+endpoint);
			aqo.lbu<LevelCreationServiceCommands>(StringPool.GetString(744373170),endpoint);
			Console.WriteLine(StringPool.GetString(744373209)+endpoint);
			aqo.lbu<BasepointSelectorCommands>(StringPool.GetString(744373216),endpoint);
		}
		catch (Exception exception) {
			// The frames come from the exception itself. If it has fewer than two frames,
			// GetFrame(1) is null and nothing follows the prefix; GetFileLineNumber gives 0
			// without debug symbols.
			StackTrace stackTrace=
				new StackTrace(exception);
			Console.WriteLine(
				StringPool.GetString(744421330)+
				exception.Message+
				Environment.NewLine);
			// Only the immediate inner exception is reported; without one, an empty line is
			// written.
			string value=
				(((exception.InnerException==
				null)?(string.Empty):(StringPool.GetString(744421314)+exception.
				InnerException.Message+
				Environment.NewLine))??
				string.Empty);
			Console.WriteLine(
				value);
			Console.WriteLine(
				StringPool.GetString(744421364)+
				stackTrace.GetFrame(1)?.
				GetFileLineNumber());
			Console.WriteLine(
				StringPool.GetString(744421348)+
				exception.StackTrace);
			// throw; rethrows the same exception with its original stack trace, so callers still
			// see the failure after it has been logged.
			throw;
		}
	}
	public static void  RunClientUpload(string endpoint)  {
		try {
			Console.WriteLine();
			Console.WriteLine(
				StringPool.GetString(744420371));
			string target=
				StringPool.GetString(744372227)+endpoint;
			Console.WriteLine(target);
			aqo.lbv<UploadClientService>(
				StringPool.GetString(744372304),endpoint);
		}
		catch (Exception exception) {
			StackTrace stackTrace=
				new StackTrace(exception);
			Console.WriteLine(
				StringPool.GetString(744421330)+
				exception.Message+
				Environment.NewLine);
			string value=
				(((exception.InnerException==
				null)?(string.Empty):(StringPool.GetString(744421314)+exception.
				InnerException.Message+
				Environment.NewLine))??
				string.Empty);
			Console.WriteLine(
				value);
			Console.WriteLine(
				StringPool.GetString(744421364)+
				stackTrace.GetFrame(1)?.
				GetFileLineNumber());
			Console.WriteLine(
				StringPool.GetString(744421348)+
				exception.StackTrace);
			throw;
		}
	}
}
