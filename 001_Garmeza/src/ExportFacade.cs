/*
 * Static entry point for exporting. Each Export overload builds a new SceneState and fills it,
 * either from a source string with named content arrays or from form elements and drawing layers,
 * then passes it to MapPrintExporter with the final argument false. The folder and logger setters
 * forward to RenderWriter's static settings. The enabled flag is only stored and read here.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

#region tsm_stuff
internal sealed class ExportFacade
{
	#region extra
	private static bool enabled = false;

	public static bool IsEnabled()
	{
		return enabled;
	}

	public static void SetEnabled(bool value)
	{
		enabled = value;
	}

	public static void SetOutputFolder(string folder)
	{
		RenderWriter.SetToolPath(folder);
	}

	public static void SetTempFolder(string folder)
	{
		RenderWriter.SetAppDataPath(folder);
	}

	public static void SetLogger(Action<MethodBase, string> logger)
	{
		RenderWriter.SetErrorLogger(logger);
	}

	public static void Export(string source, string outputPath, Dictionary<string, string[]> contents, ExportOptions options)
	{
		SceneState scene = new SceneState();
		// Each call starts from an empty scene, so no content carries over from one export to the
		// next.
		ContentExtensions.ReplaceContents(scene, source, contents);
		MapPrintExporter.Export(options, scene, outputPath, false);
	}

	public static void Export(List<FormElement> elements, List<DrawingLoader.Layer> layers, string outputPath, ExportOptions options)
	{
		SceneState scene = new SceneState();
		ContentExtensions.ReplaceContents(scene, elements, layers);
		MapPrintExporter.Export(options, scene, outputPath, false);
	}

	public static bool CanExport(string path, List<FormElement> elements)
	{
		return ImageBatchProcessor.DeduplicateImages(path, elements);
	}
	#endregion
}

#endregion
