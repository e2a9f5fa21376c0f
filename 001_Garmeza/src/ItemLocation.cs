/*
 * Pairs a catalog message with a nullable line number, so a location can carry a message without
 * any line.
 */
using System.Threading.Tasks;
using System.Web;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Task = System.Threading.Tasks.Task;
using Calbedex.Plugins.Core.Shared.Models;
using Calbedex.Plugins.Core.Shared.Services;

public sealed class ItemLocation
{
	public MessageCatalog.IMessage Message;
	public int? LineNumber;
}
