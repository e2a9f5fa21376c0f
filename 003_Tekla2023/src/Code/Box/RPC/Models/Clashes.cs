/*
 * Names a clash test and carries its GUID.
 */
using System;

namespace PluginCore.RPC.Models
{
    public class ClashTests
    {
        public string name;
        public Guid GUID;
    }
}
