/*
 * Pairs a name with a Guid, and an unset GUID stays Guid.Empty.
 */
using System;

namespace Calbedex.Plugins.Core.Comments.Models
{
    internal class ClashTests
    {
        public string name;

        public Guid GUID;
    }
}
