/*
 * Plugin settings extending Plugin_AbstractData with a host and a port, both kept as unchecked
 * strings.
 */
using Calbedex.Plugins.Core.Shared.Models;

public sealed class PluginSettings2 : Plugin_AbstractData {
  private string host;
  private string port;

  public string GetHost() => host;

  public void SetHost(string value) {
    host = value;
  }

  public string GetPort() => port;

  public void SetPort(string value) {
    port = value;
  }
}
