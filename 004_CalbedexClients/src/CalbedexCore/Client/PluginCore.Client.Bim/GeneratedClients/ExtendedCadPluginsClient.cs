/*
 * Extends the generated CadPluginsClient in three ways. It can take a custom timeout when
 * constructed. It turns three server result codes into typed exceptions. It also sends every XML
 * command through ServiceCallWithRetry.WrapXmlRequest instead of calling the base send directly.
 */
using Calbedex.Plugins.Core.Client.Shared;
using Calbedex.Plugins.Core.Client.Shared.Exceptions;
using static CalbedexShared.RPC.BaseClient;
using System;
using System.Linq;


namespace Calbedex.Plugins.Core.Client.Bim.GeneratedClients
{
  #pragma warning disable RCS1173 // Use coalesce expression instead of 'if'
  #pragma warning disable S1121 // Assignments should not be made from within sub-expressions
  #pragma warning disable S3398 // "private" methods called only from within a nested type should be moved there

  internal class ExtendedCadPluginsClient : CadPluginsClient
  {

    public ExtendedCadPluginsClient(string auth, CadProgramEnum cadProgram, string serviceUrl, TimeSpan? timeout = null) : base(auth, cadProgram, serviceUrl)
    {
      if (timeout != null)
      {
        // Only positive spans replace the base default. For example, 30 seconds gives TotalMinutes
        // of 0.5, which passes, so TimeoutMilis becomes 30000, while zero or negative spans are
        // ignored.
        if (timeout.Value.TotalMinutes > 0)
        {
          this.TimeoutMilis = ((int)timeout.Value.TotalMilliseconds);
        }
      }
    }


    /// <summary>
    /// Each recognised result code throws with the message, command and URL. The correlation and
    /// error-tracking IDs are not passed on.
    /// </summary>
    public override bool HandleServerError(string result, string message, System.Xml.Linq.XElement command, string url, string correlationID, string errorTrackingID)
    {
      switch (result)
      {
        case "UnknownAuthentication":
          throw new UnknownAuthenticationException(message, command, url);
        case "InvalidInput":
          throw new InvalidInputException(message, command, url);
        case "InvalidUserInput":
          throw new InvalidUserInputException(message, command, url);
        // Unrecognised codes are not thrown here, and false is returned to the caller.
        default:
          return false;
      }
    }


    protected override System.Xml.Linq.XElement SendCommandXml(CommandBuilder command)
    {
      // The base send is handed over as a delegate, so WrapXmlRequest controls when and how often
      // it runs.
      return Calbedex.Plugins.Core.Client.Shared.ServiceCallWithRetry.WrapXmlRequest(() => base.SendCommandXml(command));
    }


  }
}
