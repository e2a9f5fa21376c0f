/*
 * Section result with a validity flag, connections, model entries and a message.
 */
using System.Collections.Generic;
using System.Web;

internal sealed class SectionState
{
	public bool IsValid;
	public System.Collections.Generic.List<ConnectionInfo> Connections;
	public System.Collections.Generic.List<ModelEntry> Entries;
	public string Message;
}
