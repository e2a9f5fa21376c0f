/*
 * Handles an export request for a plugin document and its packages, returning an ExportResult.
 */
using System.Collections.Generic;

internal interface IRequestHandler {
    ExportResult Handle(PluginDocument document, List<ExportPackage> packages);
}
