/*
 * Produces a value of type T asynchronously through a single awaitable call.
 */
using System.Threading.Tasks;
using System.Web;

internal interface IAsyncProducer<T>
{
	System.Threading.Tasks.Task<T> ProduceAsync();
}
