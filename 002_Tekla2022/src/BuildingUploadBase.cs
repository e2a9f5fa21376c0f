/*
 * Base class for uploading a building chosen from the project's version metadata. TryUpload finds
 * one building, checks it with the validator, and hands its ids and name to the file collection
 * through SendBuilding. Every failure returns false after showing a danger notification and
 * logging the error. Subclasses supply only GetInfo.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;
using System.Linq;

#nullable enable

internal abstract class BuildingUploadBase<T>(IWebViewSession webViewSession, FileCollection fileCollection) : IInfoProvider
{
    private readonly IWebViewSession session = webViewSession;
    private readonly FileCollection files = fileCollection;
    /// <summary>
    /// Read once from the session cache at construction. FindBuilding reads the cache again on each
    /// call and does not use this copy.
    /// </summary>
    private List<FileEntry2> entries = webViewSession.GetCache().dmu();

    public abstract DrawingRequest GetInfo();

    public void SendBuilding(PluginWeb_Building pB)
    {
        FrameInfo buildingDetails = new()
        {
            OffsetX = (long)pB.BuildingBaseId,
            OffsetY = (long)pB.BuildingId
        };
        buildingDetails.SetTotal(0L);
        buildingDetails.SetLabel(string.Empty);
        files.fsj(buildingDetails, pB.Name);
    }

    public bool TryUpload()
    {
        try
        {
            PluginWeb_Building? pluginWeb_Building;
            // Null means there was no version, or no single match for the name.
            if ((pluginWeb_Building = FindBuilding()) == null)
            {
                return false;
            }
            new PluginWeb_BuildingModel();
            if (!IsValidBuilding(pluginWeb_Building))
            {
                return false;
            }
            SendBuilding(pluginWeb_Building);
            return true;
        }
        catch (Layers.ServerExceptionBase ex)
        {
            session.GetTransport().cci(MessageDispatcher.NotificationKind.danger);
            Logger.LogFatal(StringPool.GetString(744379026), ex);
            return false;
        }
        catch (Layers.lc ex2)
        {
            session.GetTransport().cci(MessageDispatcher.NotificationKind.danger);
            Logger.LogFatal(StringPool.GetString(744379087), ex2);
            return false;
        }
        catch (Layers.lr ex3)
        {
            session.GetTransport().cci(MessageDispatcher.NotificationKind.danger);
            Logger.LogFatal(StringPool.GetString(744379151), ex3);
            return false;
        }
        catch (Exception ex4)
        {
            session.GetTransport().cci(MessageDispatcher.NotificationKind.danger);
            Logger.LogFatal(StringPool.GetString(744379212), ex4);
            return false;
        }
    }

    private PluginWeb_Building? FindBuilding()
    {
        // Stays null when the cache is empty or its first entry has no guid, and it is passed to
        // ListVersionsByName in that state.
        string text = null!;
        IProjectApi api = session.GetProject().__n062583a2223883ebe329c6a4().__na4b7e6718c121cedeb0f47f7();
        Message? user = session.GetUser();
        // With no user, versions are listed for id 0.
        long num;
        if (user != null)
        {
            num = user.sxj;
        }
        else
        {
            num = 0L;
        }

        Logger.LogInfo(StringPool.GetString(744379271) + session.GetUser()?.Name + StringPool.GetString(744419730), null);
        List<FileEntry2> list = session.GetCache().dmu();
        var items = list.FirstOrDefault();
        if (items?.Guid != null)
        {
            text = items.Guid;
        }

        List<Metadata> list2 = api.ListVersions(num);
        if (list2 == null || list2.Count <= 0)
        {
            return null;
        }

        // A single version is used without the name filter. With several versions, only a filtered
        // result of exactly one is accepted. For example, three versions that filter down to two
        // give null.
        if (list2.Count == 1)
        {
            return PluginWeb_Building.From(list2[0]);
        }

        List<Metadata> source = api.ListVersionsByName(num, text);
        if (source.Count != 1)
        {
            return null;
        }

        return PluginWeb_Building.From(source.First());
    }

    public bool IsValidBuilding(PluginWeb_Building building)
    {
        nr val = new nr();
        return val.qix(building, MessageButton.PrimaryButton).IsValid;
    }
}
