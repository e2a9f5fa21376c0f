/*
 * Receives either a ModelNode or a plain string message.
 */
using System.Web;

internal interface IMessageSink
{
	void HandleNode(ModelNode node);
	void Handle(string message);
}
