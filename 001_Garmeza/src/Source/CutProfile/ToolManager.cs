using Calbedex.Plugins.Core.Client.Shared.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

internal sealed class ProjectSession : IPluginHost
{
    private readonly IClientFactory clientFactory;
    private ICollection<ShardInfo> shards;
    private EventHandler<EventArgs> changed;
    private ShardInfo currentShard;
    private readonly string profileName;

    private ProjectSession(string cutProfileName, EnvironmentConfig appSyncConfig)
    {
        profileName = cutProfileName;
        clientFactory = CreateClientFactory(appSyncConfig.GetIdentityHost(), cutProfileName, appSyncConfig.GetEnvironmentName());
    }

    public void AddChangedHandler(EventHandler<EventArgs> value)
    {
        var original = changed;
        while (true)
        {
            var current = Interlocked.CompareExchange(ref changed, (EventHandler<EventArgs>)Delegate.Combine(original, value), original);
            if (ReferenceEquals(current, original)) break;
            original = current;
        }
    }

    public void RemoveChangedHandler(EventHandler<EventArgs> value)
    {
        var original = changed;
        while (true)
        {
            var current = Interlocked.CompareExchange(ref changed, (EventHandler<EventArgs>)Delegate.Remove(original, value), original);
            if (ReferenceEquals(current, original)) break;
            original = current;
        }
    }

    public static ProjectSession Open(string buildDir, string cutProfileName, EnvironmentConfig appSyncConfig)
    {
        IResourceClient keyRingProvider;
        if (!PluginExtensions.IsSdsEnabled())
        {
            Logger.LogDebug(ResourceStrings.LookupString(-337350851), null);
            return null;
        }
        Logger.LogInfo(ResourceStrings.LookupString(-337350800), null);
        try
        {
            ArgumentGuards.ThrowIfNullOrEmpty(cutProfileName, ResourceStrings.LookupString(-337350832), ResourceStrings.LookupString(-337350841));
            var instance = new ProjectSession(cutProfileName, appSyncConfig);
            keyRingProvider = instance.clientFactory.CreateResourceClient(AuthType.NordeBexAuth);
            instance.shards = keyRingProvider.GetResources(null);
            if (instance.shards.Count <= 0)
            {
                throw new InvalidOperationException(ResourceStrings.LookupString(-337350754));
            }
            instance.SelectLatestShard();
            Guards.ThrowUnlessTrue(instance.currentShard != null, ResourceStrings.LookupString(-337350784));
            Logger.LogInfo(ResourceStrings.LookupString(-337351114), null);
            return instance;
        }
        catch (Exception ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337351160) + ex.Message, ex);
            return null;
        }
    }

    public string GetHostName()
    {
        string prefix = ResourceStrings.LookupString(-337351065);
        var shardName = currentShard?.Name;
        var separator = ResourceStrings.LookupString(-337367599);
        return $"{prefix}{shardName}{separator}{currentShard?.Version}";
    }

    public IProjectRepository GetHostContext()
    {
        var selectedId = PluginProvider.GetSelectedProjectId();
        ShardInfo shard = currentShard;
        if (shard == null)
        {
            return null;
        }
        return PluginExtensions.ToEvent(shard, profileName, selectedId ?? 0L);
    }

    public string GetHostVersion()
    {
        return currentShard?.ServiceBaseUrl;
    }

    public string GetHostPath()
    {
        return currentShard?.WebClientBaseUrl;
    }

    public List<KeyValuePair<string, IPluginItem>> GetHostItems(out bool successfulUpdate)
    {
        var hostItems = new List<KeyValuePair<string, IPluginItem>>();
        successfulUpdate = false;
        ShardInfo shard = null;
        foreach (var item in shards)
        {
            shard = item;
            try
            {
                var sequence = PluginExtensions.ToEvent(shard, profileName, 0L).GetItems();
                foreach (var pluginItem in sequence)
                {
                    var kp = new KeyValuePair<string, IPluginItem>(shard.ShardId, pluginItem);
                    hostItems.Add(kp);
                }
                successfulUpdate = true;
            }
            catch (Exception ex)
            {
                Logger.LogError(ResourceStrings.LookupString(-337351091) + shard.Name, ex);
            }
        }
        return hostItems;
    }

    public void SelectById(long id)
    {
        try
        {
            var keyRing = clientFactory.CreateCadClient(AuthType.NordeBexAuth);
            var project = string.Format(id.ToString());
            if (!string.IsNullOrWhiteSpace(project))
            {
                var keyRingInfo = keyRing.GetShardInfo(project);
                if (keyRingInfo != null)
                {
                    SelectByName(keyRingInfo.ShardId);
                }
            }
        }
        catch (Exception ex)
        {
            Logger.LogError(string.Format(ResourceStrings.LookupString(-337351012), id), ex);
            throw;
        }
    }

    public void SelectByName(string id)
    {
        var shard = shards.FirstOrDefault((ShardInfo o) => o.ShardId == id);
        if (shard == null)
        {
            Logger.LogError(string.Format(ResourceStrings.LookupString(-337350944), id, shards.Count), null);
        }
        SetCurrentShard(shard);
    }

    private void SelectLatestShard()
    {
        var snapshots = new List<KeyValuePair<string, Snapshot>>();
        ShardInfo shard = null;
        foreach (var item in shards)
        {
            shard = item;
            try
            {
                var latestLog = PluginExtensions.ToEvent(shard, profileName, 0L).GetSnapshot();
                if (latestLog == null)
                {
                    latestLog = new Snapshot();
                    latestLog.SetTimestamp(default(DateTime));
                    latestLog.SetRevision(null);
                }
                var logItem = latestLog;
                if (!logItem.GetTimestamp().HasValue)
                {
                    logItem.SetTimestamp(default(DateTime));
                }
                snapshots.Add(new KeyValuePair<string, Snapshot>(shard.ShardId, logItem));
            }
            catch (RemoteXmlClient.RemoteClientException ex)
            {
                Logger.LogError(ResourceStrings.LookupString(-337352445) + shard.Name + ResourceStrings.LookupString(-337352351), ex);
            }
            catch (Exception ex)
            {
                Logger.LogError(ResourceStrings.LookupString(-337352445) + shard.Name + ResourceStrings.LookupString(-337352351), ex);
            }
        }
        snapshots.Sort((KeyValuePair<string, Snapshot> x, KeyValuePair<string, Snapshot> y) => y.Value.GetTimestamp().Value.CompareTo(x.Value.GetTimestamp().Value));
        if (snapshots.Count > 0)
        {
            var contactRecordFilterInfo = shards.First((ShardInfo o) => o.ShardId == snapshots[0].Key);
            Logger.LogDebug(ResourceStrings.LookupString(-337352268) + contactRecordFilterInfo.Name, null);
            SetCurrentShard(contactRecordFilterInfo);
        }
        else
        {
            Logger.LogError(string.Format(ResourceStrings.LookupString(-337352294), shards.Count), null);
        }
    }

    private IClientFactory CreateClientFactory(string appName, string username, string password)
    {
        password = password ?? ResourceStrings.LookupString(-337352256);
        var name = ValidationState.GetName();
        var versionString = ValidationState.GetPluginVersionString();
        CadProgram appSyncExtras = ValidationState.GetProgramType();
        var text = appSyncExtras.ToString();
        var defaultDataContainer = new Dictionary<string, string>
        {
            { ResourceStrings.LookupString(-337352645), password },
            { ResourceStrings.LookupString(-337378063), string.IsNullOrEmpty(name) ? ResourceStrings.LookupString(-337352659) : name },
            { ResourceStrings.LookupString(-337352669), string.IsNullOrEmpty(text) ? ResourceStrings.LookupString(-337352659) : text },
            { ResourceStrings.LookupString(-337352692), string.IsNullOrEmpty(versionString) ? ResourceStrings.LookupString(-337352659) : versionString }
        };
        var loggingContext = Logger.GetErrorHandler();
        var dictionary = defaultDataContainer;
        TimeSpan timeout = default(TimeSpan);
        return new HttpServiceFactory(ClientOptions.Create(appName, username, null, loggingContext, dictionary, timeout, 1000, 3));
    }

    private void SetCurrentShard(ShardInfo database)
    {
        currentShard = database;
        Logger.LogDebug(ResourceStrings.LookupString(-337352584) + database?.Name, null);
        try
        {
            changed?.Invoke(this, EventArgs.Empty);
        }
        catch (Exception ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337377418), ex);
        }
    }
}
