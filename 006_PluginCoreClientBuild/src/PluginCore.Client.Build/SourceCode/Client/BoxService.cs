/*
 * A client for box-related RPC commands that turns two kinds of server error into typed exceptions
 * and wraps every XML command send in a retry. The constructor forwards auth, project, program and
 * service URL to the base client, and passes the program's enum name as an extra string.
 */
using System.Xml.Linq;
using Calbedex.Plugins.Core.Client.Shared;
using Calbedex.Plugins.Core.Client.Shared.Exceptions;
using Calbedex.Shared.RPC;
using static CalbedexShared.RPC.BaseClient;

namespace Calbedex.Plugins.Core.Client.Build.GeneratedClients;
internal class BoxService : PririLorServiceClient
{
    public BoxService(string auth, RPC_ID projectId, string serviceUrl, CADProgramEnum program) : base(auth,
        projectId, program, serviceUrl, program.ToString())
    {
    }
    
    public override bool HandleServerError(string result, string msg, XElement command, string commandUrl,
        string correlationId, string errorTrackingId)
    {
        return base.HandleServerError(result, msg, command, commandUrl, correlationId, errorTrackingId);
    }
    
    /// <summary>
    /// Checks the result code first, then the message text, and throws on either match. Every other
    /// error returns false, without calling the base handler.
    /// </summary>
    public override bool HandleServerError(string result, string message, XElement command, string url)
    {
        if (result == "InvalidUserInput")
        {
            throw new InvalidUserInputException(message, command, url);
        }

        if (message == "MfaRequired")
        {
            throw new MultifactorAuthenticationRequiredException(message, command, url);
        }

        return false;
    }

    /// <summary>
    /// Each XML command goes through ServiceCallWithRetry.WrapXmlRequest with 2 as its retry
    /// argument.
    /// </summary>
    protected override XElement SendCommandXml(CommandBuilder command) =>
        ServiceCallWithRetry.WrapXmlRequest(() => base.SendCommandXml(command), 2);
}
