using System;
using System.Collections.Generic;

using Calbedex.Plugins.Core.Client.Shared.Models;
using RPC = Calbedex.Plugins.Core.RPC;

/// Container class for environment specific service settings
public sealed class EnvironmentConfig
{
  private readonly List<UploadSpec> m_envs;
  private string apiHost;
  private string webHost;
  private string identityHost;
  private readonly string clientId;
  private readonly string cdnUrl;
  private readonly string storageUrl;
  private readonly RPC.Environment prgEnv;

  /// <summary> Provides the plugin host used to resolve tokens and identifiers </summary>
  public Func<IPluginHost> AccessTokenFactory = PluginProvider.GetHost;

  #region Constructors
  //---------------------------------------------------------------------------------------------

  /// <summary> Constructor for the EnvironmentConfig class. </summary>
  /// <param name="environment">environment with which the settings should be init</param>
  public EnvironmentConfig(RPC.Environment environment)
  {

    switch (environment)
    {
      case RPC.Environment.Dev:
      case RPC.Environment.DevSds:
        m_envs = new List<UploadSpec>() { UploadSpec.CompactExtended };
        SetApiHost(ResourceStrings.LookupString(-337375095));
        SetWebHost(ResourceStrings.LookupString(-337375015));
        SetIdentityHost(ResourceStrings.LookupString(-337374422));
        clientId = ResourceStrings.LookupString(-337374344);
        cdnUrl = ResourceStrings.LookupString(-337374396);
        storageUrl = ResourceStrings.LookupString(-337373655);
        break;
      case RPC.Environment.Local:
        m_envs = new List<UploadSpec>() { UploadSpec.Alternate };
        SetApiHost(ResourceStrings.LookupString(-337375095));
        SetWebHost(ResourceStrings.LookupString(-337375015));
        SetIdentityHost(ResourceStrings.LookupString(-337374422));
        clientId = ResourceStrings.LookupString(-337374344);
        cdnUrl = ResourceStrings.LookupString(-337373367);
        storageUrl = ResourceStrings.LookupString(-337373333);
        break;
      case RPC.Environment.LocalDev:
        m_envs = new List<UploadSpec>() { UploadSpec.Extended };
        SetApiHost(ResourceStrings.LookupString(-337375095));
        SetWebHost(ResourceStrings.LookupString(-337375015));
        SetIdentityHost(ResourceStrings.LookupString(-337374422));
        clientId = ResourceStrings.LookupString(-337374344);
        cdnUrl = ResourceStrings.LookupString(-337373367);
        storageUrl = ResourceStrings.LookupString(-337373655);
        break;
      case RPC.Environment.LocalProd:
        m_envs = new List<UploadSpec>() { UploadSpec.StandardCopy, UploadSpec.Compact };
        SetApiHost(ResourceStrings.LookupString(-337376049));
        SetWebHost(ResourceStrings.LookupString(-337374304));
        SetIdentityHost(ResourceStrings.LookupString(-337374211));
        clientId = ResourceStrings.LookupString(-337374252);
        cdnUrl = ResourceStrings.LookupString(-337373367);
        storageUrl = ResourceStrings.LookupString(-337374196);
        break;

      case RPC.Environment.Stage:
        m_envs = new List<UploadSpec>() { UploadSpec.Standard, UploadSpec.Legacy };
        SetApiHost(ResourceStrings.LookupString(-337376049));
        SetWebHost(ResourceStrings.LookupString(-337374304));
        SetIdentityHost(ResourceStrings.LookupString(-337374211));
        clientId = ResourceStrings.LookupString(-337374252);
        cdnUrl = ResourceStrings.LookupString(-337374687);
        storageUrl = ResourceStrings.LookupString(-337374196);
        break;

      // Integration testing
      case RPC.Environment.Regression:
        m_envs = new List<UploadSpec>() { UploadSpec.Fallback };
        SetApiHost(ResourceStrings.LookupString(-337375095));
        SetWebHost(ResourceStrings.LookupString(-337375015));
        SetIdentityHost(ResourceStrings.LookupString(-337374422));
        clientId = ResourceStrings.LookupString(-337374344);
        cdnUrl = ResourceStrings.LookupString(-337374687);
        storageUrl = ResourceStrings.LookupString(-337375107);
        break;

      case RPC.Environment.Hotfix:
        m_envs = new List<UploadSpec>() { UploadSpec.Minimal };
        SetApiHost(ResourceStrings.LookupString(-337376049));
        SetWebHost(ResourceStrings.LookupString(-337375015));
        SetIdentityHost(ResourceStrings.LookupString(-337374211));
        clientId = ResourceStrings.LookupString(-337374252);
        cdnUrl = ResourceStrings.LookupString(-337374600);
        storageUrl = ResourceStrings.LookupString(-337374196);
        break;

      case RPC.Environment.Prod:
        m_envs = new List<UploadSpec>() { UploadSpec.Standard, UploadSpec.Legacy };
        SetApiHost(ResourceStrings.LookupString(-337376049));
        SetWebHost(ResourceStrings.LookupString(-337374304));
        SetIdentityHost(ResourceStrings.LookupString(-337374211));
        clientId = ResourceStrings.LookupString(-337374252);
        cdnUrl = ResourceStrings.LookupString(-337374600);
        storageUrl = ResourceStrings.LookupString(-337374196);
        break;
      case RPC.Environment.None:
        throw new EnvironmentException(string.Format(ResourceStrings.LookupString(-337374631), RPC.Environment.None));
      default:
        throw new ArgumentException(ResourceStrings.LookupString(-337351382));
    }

    CurrentTarget = GetDeployTargets()[0];
    prgEnv = environment;
  }
  #endregion


  #region Properties
  //---------------------------------------------------------------------------------------------

  /// <summary> Returns a List of the available deploy targets </summary>
  /// <returns>deploy targets</returns>
  public List<UploadSpec> GetDeployTargets()
  {
    return this.m_envs;
  }

  /// <summary> Returns the currently selected deploy target </summary>
  public UploadSpec CurrentTarget
  {
    get;
    private set;
  }

  /// <summary> Returns the Api host. </summary>
  /// <returns>apiHost</returns>
  public string GetApiHost()
  {
    return apiHost;
  }

  private void SetApiHost(string url)
  {
    apiHost = url;
  }

  /// <summary> Returns the web host. </summary>
  /// <returns>webHost</returns>
  public string GetWebHost()
  {
    return webHost;
  }

  private void SetWebHost(string url)
  {
    webHost = url;
  }

  /// <summary> Returns the identity host. </summary>
  /// <returns>identityHost</returns>
  public string GetIdentityHost()
  {
    return identityHost;
  }

  private void SetIdentityHost(string url)
  {
    identityHost = url;
  }

  /// <summary> Returns the client id. </summary>
  /// <returns>clientId</returns>
  public string GetClientId()
  {
    return clientId;
  }

  /// <summary> Returns the CDN URL. </summary>
  /// <returns>cdnUrl</returns>
  public string GetCdnUrl()
  {
    return cdnUrl;
  }

  /// <summary> Returns the storage URL. </summary>
  /// <returns>storageUrl</returns>
  public string GetStorageUrl()
  {
    return storageUrl;
  }

  /// <summary> Gets the program environment </summary>
  public RPC.Environment GetEnvironment()
  {
    return prgEnv;
  }

  /// <summary> Activates one of the deploy targets in the list </summary>
  /// <param name="index">The index to select</param>
  /// <returns>True if sucess, false if failure</returns>
  public bool TrySelectTarget(int index)
  {
    try
    {
      var environment = GetDeployTargets()[index];
      CurrentTarget = environment;
      return true;
    }
    catch (Exception e)
    {
      Logger.LogError(string.Format(ResourceStrings.LookupString(-337351319), index, GetEnvironment()), e);
      return false;
    }
  }

  /// <summary> Gets the name of the program environment </summary>
  /// <returns>Environment name in lower case</returns>
  public string GetEnvironmentName()
  {
    return GetEnvironment().ToString().ToLowerInvariant();
  }
  #endregion


  #region Booleans
  //---------------------------------------------------------------------------------------------
  /// <summary> Determines whether the current environment is Production </summary>
  public bool IsProduction()
  {
    if (CurrentTarget.Equals(UploadSpec.Standard) || CurrentTarget.Equals(UploadSpec.Legacy))
    {
      return GetEnvironment() == RPC.Environment.Prod;
    }
    return false;
  }

  /// <summary> Determines whether the current environment is Hotfix </summary>
  public bool IsHotfix()
  {
    return CurrentTarget.Equals(UploadSpec.Minimal) && GetEnvironment() == RPC.Environment.Hotfix;
  }

  /// <summary> Determines whether the current environment is Local </summary>
  public bool IsLocal()
  {
    return CurrentTarget.Equals(UploadSpec.Alternate) && GetEnvironment() == RPC.Environment.Local;
  }

  /// <summary> Determines whether the current environment is Dev </summary>
  public bool IsDev()
  {
    return CurrentTarget.Equals(UploadSpec.CompactExtended) && GetEnvironment() == RPC.Environment.Dev;
  }

  /// <summary> Determines whether the current environment is DevSds </summary>
  public bool IsDevSds()
  {
    return CurrentTarget.Equals(UploadSpec.CompactExtended) && GetEnvironment() == RPC.Environment.DevSds;
  }

  /// <summary> Determines whether the current environment is Staging </summary>
  public bool IsStage()
  {
    return GetEnvironment() == (RPC.Environment.Stage);
  }

  /// <summary> Determines whether the current environment is one of the local environments </summary>
  public bool IsLocalEnvironment()
  {
    if (IsLocal())
    { return true; }
    if (CurrentTarget.Equals(UploadSpec.Extended) && GetEnvironment() == RPC.Environment.LocalDev)
    { return true; }
    return CurrentTarget.Equals(UploadSpec.StandardCopy) && GetEnvironment() == RPC.Environment.LocalProd;
  }

  /// <summary> Determines whether the current environment is the Integration Testing environment </summary>
  public bool IsRegression()
  {
    return CurrentTarget.Equals(UploadSpec.Fallback);
  }
  #endregion


  #region Methods
  //---------------------------------------------------------------------------------------------

  /// <summary> Gets the access token from the plugin host </summary>
  /// <returns>The access token, or the current target's folder if none is available</returns>
  public string GetAccessToken()
  {
    if (IsLocalEnvironment())
    { return ResourceStrings.LookupString(-337373367); }

    try
    {
      var host = AccessTokenFactory();
      var value = host?.GetHostPath();
      if (!string.IsNullOrEmpty(value))
      { return value; }
    }
    catch (Exception e)
    {
      Logger.LogError(ResourceStrings.LookupString(-337351272) + e.Message + ResourceStrings.LookupString(-337351224), e);
    }

    Logger.LogWarning(ResourceStrings.LookupString(-337351631), null);
    return CurrentTarget.GetFolder();
  }

  /// <summary> Provides the instance URL </summary>
  /// <returns>A string with the instance URL</returns>
  public string GetInstanceUrl()
  {
    if (IsLocalEnvironment())
    { return ResourceStrings.LookupString(-337373367); }

    if (IsDev() || IsDevSds())
    { return SystemHelpers.CombinePath(GetCdnUrl(), new string[] { ResourceStrings.LookupString(-337351669), ResourceStrings.LookupString(-337351555) }); }

    var cad = ValidationState.GetProgramType();
    var cadName = cad.ToString().ToLower();
    var pluginVersion = ValidationState.GetPluginVersionString().Replace('.', '-');
    return SystemHelpers.CombinePath(GetCdnUrl(), new string[] { cadName, pluginVersion });
  }

  /// <summary> Gets the id token from the plugin host </summary>
  /// <returns>The id token, or the current target's label if none is available</returns>
  public string GetIdToken()
  {
    try
    {
      var host = AccessTokenFactory();
      var value = host?.GetHostVersion();
      if (!string.IsNullOrEmpty(value))
      { return value; }
    }
    catch (Exception e)
    {
      Logger.LogError(ResourceStrings.LookupString(-337351567) + e.Message, e);
    }

    Logger.LogWarning(ResourceStrings.LookupString(-337351491), null);
    return CurrentTarget.GetLabel();
  }
  #endregion
}
