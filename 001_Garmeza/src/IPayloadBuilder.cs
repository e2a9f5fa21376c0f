/*
 * Turns element groups into an ExportResult2, and a list of long ids into a JobOutcome.
 */
using System.Collections.Generic;
using System.Web;

using Calbedex.Plugins.Core.Shared.Models;

public interface IPayloadBuilder
{
	ExportResult2 ExportFolders(System.Collections.Generic.List<ElementGroup> groups);
	JobOutcome ProcessIds(System.Collections.Generic.List<long> ids);
}
