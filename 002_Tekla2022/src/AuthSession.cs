/*
 * Opens a session against a remote item service and keeps one selected shard that the other
 * members read. Create checks a host permission, builds a client factory from the item source,
 * lists the shards, then picks the one whose levels report the newest timestamp; any failure there
 * gives null instead of a session. GetDescription, GetPath, GetId and GetRepository all read the
 * selected shard, while GetEntries and the SelectById overloads work on the shard list that Create
 * filled. Each change of selection goes through SetShard, which notifies the handlers registered
 * with AddChangedHandler.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

#nullable enable

internal sealed class AuthSession : IProjectSource
{
    private readonly IApiClientFactory clientFactory;
    /// <summary>
    /// Filled only by Create; GetEntries, SelectById and SelectLatest dereference it with the
    /// null-forgiving operator, so they depend on Create having stored it first.
    /// </summary>
    private ICollection<ShardInfo>? shards;
    private EventHandler<EventArgs>? changed;
    private ShardInfo? currentShard;
    private readonly string modelId;

    /// <summary>
    /// Synchronized locks on the instance, so two concurrent add or remove calls cannot both read
    /// the old delegate and lose one of the handlers.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddChangedHandler(EventHandler<EventArgs> handler)
    {
        changed = (EventHandler<EventArgs>?)Delegate.Combine(changed, handler);
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveChangedHandler(EventHandler<EventArgs> handler)
    {
        changed = (EventHandler<EventArgs>?)Delegate.Remove(changed, handler);
    }

    /// <summary>
    /// Private, so sessions come only from Create, which fills the shard list and picks a shard
    /// before handing the instance out.
    /// </summary>
    private AuthSession(string modelId, ItemSource placesController_)
    {
        this.modelId = modelId;
        clientFactory = CreateClientFactory(placesController_.jqy(), modelId, placesController_.jrf());
    }

    public static AuthSession? Create(string modelId, string modelName, ItemSource placesController)
    {
        if (!HostExtensions.IsSdsAllowed())
        {
            Logger.LogInfo(StringPool.GetString(744399903), null);
            return null;
        }

        Logger.LogWarning(StringPool.GetString(744399954), null);
        // Inside this block every exception, including the two thrown deliberately below, is
        // logged as fatal and turned into a null return.
        try
        {
            ArgumentChecks.nvj(modelName, StringPool.GetString(744399986), StringPool.GetString(744399973));
            AuthSession session = new AuthSession(modelId, placesController);
            IItemClient client = session.clientFactory.GetBtwClient(AuthenticationKind.NordeBexAuth);
            session.shards = client.ListItems(null);
            if (session.shards.Count <= 0)
            {
                // An empty list is treated as a failure, so no session exists that has nothing to
                // select.
                throw new InvalidOperationException(StringPool.GetString(744400060));
            }

            session.SelectLatest();
            // SelectLatest leaves the selection null when every shard fails, and this guard then
            // throws so Create returns null.
            Guards.ThrowIfFalse(session.currentShard != null, StringPool.GetString(744400034));
            Logger.LogWarning(StringPool.GetString(744400148), null);
            return session;
        }
        catch (Exception ex)
        {
            Logger.LogFatal(StringPool.GetString(744400170) + ex.Message, ex);
            return null;
        }
    }

    /// <summary>
    /// String concatenation treats null parts as empty, so with no selected shard the result is
    /// just the two pooled strings.
    /// </summary>
    public string? GetDescription()
    {
        string text = StringPool.GetString(744400197);
        string? text2 = currentShard?.Name;
        string text3 = StringPool.GetString(744417011);
        return text + text2 + text3 + currentShard?.Version;
    }

    public IProjectRepository? GetRepository()
    {
        // If mda gives null, the repository is created with a default LongId.
        LongId? selected = ServiceLocator2.mda();
        ShardInfo? shard = currentShard;
        if (shard == null)
        {
            return null;
        }

        string id = modelId;
        return HostExtensions.CreateCadRequest(shard, id, selected ?? default(LongId));
    }

    public string? GetPath()
    {
        return currentShard?.ServiceBaseUrl;
    }

    public string? GetId()
    {
        return currentShard?.WebClientBaseUrl;
    }

    /// <summary>
    /// Shards are queried one at a time, and a shard that throws is logged and skipped. success
    /// becomes true once any shard answers, even with no projects. Keys are shard ids, so one shard
    /// with three projects adds three entries with the same key.
    /// </summary>
    public List<KeyValuePair<string, IPropertyItem>> GetEntries(out bool success)
    {
        List<KeyValuePair<string, IPropertyItem>> list = new List<KeyValuePair<string, IPropertyItem>>();
        success = false;
        foreach (ShardInfo shard in shards!)
        {
            try
            {
                foreach (IPropertyItem item in HostExtensions.CreateCadRequest(shard, modelId, default(LongId)).GetAllProjects())
                {
                    KeyValuePair<string, IPropertyItem> item2 = new KeyValuePair<string, IPropertyItem>(shard.ShardId, item);
                    list.Add(item2);
                }

                success = true;
            }
            catch (Exception ex)
            {
                Logger.LogFatal(StringPool.GetString(744400239) + shard.Name, ex);
            }
        }

        return list;
    }

    /// <summary>
    /// The status client maps the id's decimal string to a shard, then the string overload selects
    /// it from the known list. A null status leaves the selection unchanged. Errors are logged and
    /// rethrown.
    /// </summary>
    public void SelectById(long id)
    {
        try
        {
            IStatusApiClient client = clientFactory.__n0fa9148ad555a930ce3deec9(AuthenticationKind.NordeBexAuth);
            string text = id.ToString();
            ShardInfo? shard = client.GetStatus(text);
            if (shard != null)
            {
                SelectById(shard.ShardId);
            }
        }
        catch (Exception ex)
        {
            Logger.LogFatal(string.Format(StringPool.GetString(744400318), id), ex);
            throw;
        }
    }

    public void SelectById(string id)
    {
        ShardInfo? shard = shards!.FirstOrDefault(item => item.ShardId == id);
        // No match is only logged. SetShard still runs with null, which clears the selection and
        // notifies handlers.
        if (shard == null)
        {
            Logger.LogFatal(string.Format(StringPool.GetString(744400322), id, shards!.Count), null);
        }

        SetShard(shard);
    }

    /// <summary>
    /// Shards whose levels call throws are left out. Missing info or a missing timestamp becomes
    /// DateTime.MinValue, so such shards sort after any shard with a real timestamp. For example,
    /// if A is later than B and C has none, the order is A, B, C and A is selected.
    /// </summary>
    private void SelectLatest()
    {
        List<KeyValuePair<string, ProjectInfo2>> levels = new List<KeyValuePair<string, ProjectInfo2>>();
        foreach (ShardInfo shard in shards!)
        {
            try
            {
                ProjectInfo2? info = HostExtensions.CreateCadRequest(shard, modelId, default(LongId)).GetLevels();
                if (info == null)
                {
                    info = new ProjectInfo2();
                    info.mok(new DateTime());
                    info.moi(null);
                }

                // Filling the value here keeps the .Value calls in the sort from throwing.
                if (!info.moj().HasValue)
                {
                    info.mok(new DateTime());
                }

                levels.Add(new KeyValuePair<string, ProjectInfo2>(shard.ShardId, info));
            }
            catch (Layers.kz ex)
            {
                Logger.LogFatal(StringPool.GetString(744399393) + shard.Name + StringPool.GetString(744399427), ex);
            }
            catch (Exception ex)
            {
                Logger.LogFatal(StringPool.GetString(744399393) + shard.Name + StringPool.GetString(744399427), ex);
            }
        }

        // Comparing the second item to the first sorts in descending order, so the newest comes
        // first.
        levels.Sort((first, second) => second.Value.moj().Value.CompareTo(first.Value.moj().Value));
        if (levels.Count > 0)
        {
            // Every key in levels came from the shard list, so First always finds a match.
            ShardInfo latest = shards.First(item => item.ShardId == levels[0].Key);
            Logger.LogInfo(StringPool.GetString(744399510) + latest.Name, null);
            SetShard(latest);
            return;
        }

        Logger.LogFatal(string.Format(StringPool.GetString(744399544), shards.Count), null);
    }

    private IApiClientFactory CreateClientFactory(string baseUrl, string modelId, string? clientId)
    {
        // A missing client id is replaced by a pooled default. Empty version, program name or guid
        // values all share one pooled placeholder value.
        string id = clientId ?? StringPool.GetString(744399586);
        string version = VersionProvider.gzg();
        string guid = VersionProvider.gzj();
        CadProgram program = ValidationState.GetProgramType();
        string programName = program.ToString();
        Dictionary<string, string> customHTTPHeaders = new Dictionary<string, string>
        {
            { StringPool.GetString(744399641), id }
        };
        customHTTPHeaders.Add(StringPool.GetString(744411091), !string.IsNullOrEmpty(version) ? version : StringPool.GetString(744399631));
        customHTTPHeaders.Add(StringPool.GetString(744399617), !string.IsNullOrEmpty(programName) ? programName : StringPool.GetString(744399631));
        customHTTPHeaders.Add(StringPool.GetString(744399662), !string.IsNullOrEmpty(guid) ? guid : StringPool.GetString(744399631));
        return new btu(ServiceConfig.Create(baseUrl, modelId, null, Logger.GetErrorHandler(), customHTTPHeaders, default(TimeSpan), 1000, 3));
    }

    private void SetShard(ShardInfo? shard)
    {
        // The selection is stored before handlers run, so they read the new shard. A handler's
        // exception is logged and not propagated, so the selection stands.
        currentShard = shard;
        Logger.LogInfo(StringPool.GetString(744399706) + shard?.Name, null);
        try
        {
            changed?.Invoke(this, EventArgs.Empty);
        }
        catch (Exception ex)
        {
            Logger.LogFatal(StringPool.GetString(744410196), ex);
        }
    }
}
