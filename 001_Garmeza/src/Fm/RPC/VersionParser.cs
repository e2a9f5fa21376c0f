/*
 * Holds a client version as a plain list of integer numbers.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
	public class VersionParser
	{
		public List<int> ClientVersionNumbers;
	}
}
