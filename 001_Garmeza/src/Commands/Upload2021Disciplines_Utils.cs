/*
 * Generates RPC command packages and a client-service package for a fixed set of named services
 * against one address, and logs each step to the console. ExecuteUpload works through the
 * server-side command types in a fixed order. ExecuteClientUpload does the same for the single
 * upload client service. Both methods log the exception details and then rethrow, so a failure on
 * one service stops every later one and reaches the caller.
 */
using System;


using Garmeza.ServerService;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;


using Application = Tekla.Structures.Model.Application;
using Window = System.Windows.Window;
using System.Windows;
using Newtonsoft.Json;

using System.Diagnostics;

using Calbedex.Plugins.Core.Upload.RPC.Commands;
using Calbedex.Plugins.Core.Upload.RPC.ClientServices;
using Calbedex.Plugins.Core.Upload.Types;
using ExportIFC.Upload;
using ExportIFC.ServerRepos;
using ExportIFC.ServerRepos.RPC;



internal static class UploadRunner
{
	/// <summary>
	/// Each call pairs a generic command type with a service name and the caller's address. The
	/// calls run in sequence, so if one throws, none of the services after it gets a package.
	/// </summary>
	public static void ExecuteUpload(string ipAddress)
	{

		Console.WriteLine("MAIN_RPC_Commands!");

		try
		{

			Console.WriteLine("MAIN_RPC_UploadCommands!");
			Console.WriteLine("UploadServiceCommands:" + ipAddress);
			PackageBuilder.GenerateCommands<UploadServiceCommands>("UploadService", ipAddress);

			Console.WriteLine("BuildingSelectorCommands:" + ipAddress);
			PackageBuilder.GenerateCommands<BuildingSelectorCommands>("BuildingSelector", ipAddress);
			Console.WriteLine("BuildingSelectorFMCommands:" + ipAddress);
			PackageBuilder.GenerateCommands<BuildingSelectorFMCommands>("BuildingSelector", ipAddress);

			Console.WriteLine("IFCConfigurationServiceCommands:" + ipAddress);
			PackageBuilder.GenerateCommands<IFCConfigurationServiceCommands>("IFCConfigurationService", ipAddress);
			Console.WriteLine("DisciplineMappingServiceCommands:" + ipAddress);
			PackageBuilder.GenerateCommands<DisciplineMappingServiceCommands>("DisciplineMappingService", ipAddress);
			Console.WriteLine("PropertyMappingServiceCommands:" + ipAddress);
			PackageBuilder.GenerateCommands<PropertyMappingServiceCommands>("PropertyMappingService", ipAddress);
			Console.WriteLine("LevelMappingServiceCommands:" + ipAddress);
			PackageBuilder.GenerateCommands<LevelMappingServiceCommands>("LevelMappingService", ipAddress);
			Console.WriteLine("LocalFileMappingServiceCommands:" + ipAddress);
			PackageBuilder.GenerateCommands<LocalFileMappingServiceCommands>("LocalFileMappingService", ipAddress);
			Console.WriteLine("LevelCreationServiceCommands:" + ipAddress);
			PackageBuilder.GenerateCommands<LevelCreationServiceCommands>("LevelCreationService", ipAddress);

			Console.WriteLine("BasepointSelectorCommands:" + ipAddress);
			PackageBuilder.GenerateCommands<BasepointSelectorCommands>("BasepointSelector", ipAddress);

		}
		catch (Exception e)
		{

			// The reported line comes from frame 1 of the exception's trace. The null-conditional
			// prints an empty value when the trace has fewer than two frames, and the number is 0
			// when the frame has no file information.
			StackTrace stackTrace = new StackTrace(e);

			Console.WriteLine("An exception occured: " + e.Message + System.Environment.NewLine);

			// Only one level of inner exception is printed. When there is no inner exception, an
			// empty line is written instead.
			Console.WriteLine(e.InnerException != null ? "Inner exception: " + e.InnerException.Message + System.Environment.NewLine : string.Empty);

			Console.WriteLine("An exception occured at Line: " + stackTrace.GetFrame(1)?.GetFileLineNumber());
			Console.WriteLine("An exception occured at: " + e.StackTrace);

			// A bare throw rethrows the exception with its original stack trace after it has been
			// logged.
			throw;
		}
	}

	/// <summary>
	/// Does the same work as ExecuteUpload for the client side: it writes a blank line to separate
	/// its output, then generates one client-services package. Its catch block logs and rethrows in
	/// the same way.
	/// </summary>
	public static void ExecuteClientUpload(string ipAddress)
	{

		try
		{

			Console.WriteLine();

			Console.WriteLine("MAIN_RPC_UploadClientCommands!");
			Console.WriteLine("UploadClientService:" + ipAddress);
			PackageBuilder.GenerateClientServices<UploadClientService>("UploadClientService", ipAddress);

		}
		catch (Exception e)
		{

			StackTrace stackTrace = new StackTrace(e);

			Console.WriteLine("An exception occured: " + e.Message + System.Environment.NewLine);

			Console.WriteLine(e.InnerException != null ? "Inner exception: " + e.InnerException.Message + System.Environment.NewLine : string.Empty);

			Console.WriteLine("An exception occured at Line: " + stackTrace.GetFrame(1)?.GetFileLineNumber());
			Console.WriteLine("An exception occured at: " + e.StackTrace);

			throw;
		}
	}
}
