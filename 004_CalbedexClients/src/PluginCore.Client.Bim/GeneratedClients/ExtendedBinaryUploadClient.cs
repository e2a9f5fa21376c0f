/*
 * Adds an optional caller timeout to the upload client and turns "InvalidInput" server errors into
 * InvalidInputException.
 */
using Calbedex.Plugins.Core.Client.Shared.Exceptions;
using System;
using System.Xml.Linq;

namespace Calbedex.Plugins.Core.Client.Bim.GeneratedClients
{
	internal class ExtendedBinaryUploadClient : BinaryUploadClient
	{
		public ExtendedBinaryUploadClient(string serviceUrl, TimeSpan? timeout) : base(serviceUrl)
		{
			if (timeout.HasValue)
			{
				// A zero or negative timeout leaves the inherited default in place. A timeout of
				// 90 seconds sets TimeoutMilis to 90000.
				if (timeout.Value.TotalMinutes>0)
				{
					TimeoutMilis = (int)timeout.Value.TotalMilliseconds;
				}
			}
		}

		public override bool HandleServerError(string result, string message, XElement command, string url)
		{
			if (result == "InvalidInput")
			{
				throw new InvalidInputException(message, command, url);
			}
			// Any other result is not handled here and returns false.
			return false;
		}
	}
}
