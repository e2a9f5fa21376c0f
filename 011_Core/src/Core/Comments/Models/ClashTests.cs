/*
 * Pairs a clash test name with its GUID in two public fields.
 */
using System;

namespace Calbedex.Plugins.Core.Comments.Models
{
	internal class ClashTests
	{
		public String name;

		public Guid GUID;
	}
}
