/*
 * Mutable flags for a LongId target (enabled, visible and read-only), each of which can be set on
 * its own.
 */
using System.Web;

using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Shared.Models;
using Calbedex.Plugins.Core.Shared.Services;
using Calbedex.Plugins.Core.Upload.RPC.Models;

public interface IFlagsHolder
{
	LongId Target { get; set; }
	bool IsEnabled { get; set; }
	bool IsVisible { get; set; }
	bool IsReadOnly { get; set; }
}
