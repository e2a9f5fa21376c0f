/*
 * Records a user's latest project td and when a project open was last logged; both are null until
 * set.
 */
using System;

namespace Calbedex.Plugins.Core.RPC
{
  public class PluginUserData
  {
    td? _latestProjectID;
    DateTime? _lastLogProjectOpen;

    public td? LatestProjectID { get => _latestProjectID; set => _latestProjectID = value; }
    public DateTime? LastLogProjectOpen { get => _lastLogProjectOpen; set => _lastLogProjectOpen = value; }
  }
}
