/*
 * Plain data pair linking a clash test name to a Guid.
 */
namespace Calbedex.Plugins.Core.Comments.Models
{
    using System;

    class ClashTests
    {
        public string name;
        public Guid GUID;
    }
}
