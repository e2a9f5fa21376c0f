/*
 * Exports one Tekla drawing to a file path with a template and returns success as a bool.
 */
using System.Web;
using Tekla.Structures.Drawing;

internal interface IDrawingExporter
{
	bool ExportDrawing(DrawingHandler drawingHandler, Drawing drawing, string filePath, TemplateFile template);
}
