using System;

internal sealed class BasepointPluginCommands : IStructureProvider
{
    private readonly IUploadController uploadController;
    private readonly SelectionTracker selectionTracker;
    public BasepointPluginCommands(IUploadController uploadController, SelectionTracker selectionTracker)
    {
        this.uploadController = uploadController;
        this.selectionTracker = selectionTracker;
    }

    public ImportOptions GetStructure()
    {
        ImportOptions options = new ImportOptions();
        options.SetName(ResourceStrings.LookupString(-337343763));
        options.SetIndex(350);
        options.SetLevel(450);
        options.SetOffset(300);
        options.SetPriority(400);
        options.SetHandle(this.uploadController.GetHandle());

        string baseUrl = this.uploadController.GetDisplayName() + ResourceStrings.LookupString(-337363007);

        System.Collections.Generic.List<ServiceCommands> services = new System.Collections.Generic.List<ServiceCommands>();
        services.Add(new Calbedex.Plugins.Core.Upload.RPC.Commands.BasepointSelectorCommands(this));

        options.SetCode(new System.Uri(String.Join(ResourceStrings.LookupString(-337367521), new string[]{
        baseUrl,
        ResourceStrings.LookupString(-337343786)
        })).ToString());
        options.SetItems(services);
        this.uploadController.CollectServices(ref services);
        return options;
    }

    public Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Basepoint? GetCurrentBasepoint()
    {
        IElementInfo? element = this.selectionTracker.Selected();
        if (element == null)
        {
            return null;
        }
        return new Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Basepoint(element);
    }

    public Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Basepoint? GetDefaultBasepoint()
    {
        IElementInfo? element = this.selectionTracker.Nearest();
        if (element == null)
        {
            return null;
        }
        return new Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Basepoint(element);
    }

    public System.Collections.Generic.List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Basepoint> GetBasepoints()
    {
        System.Collections.Generic.List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Basepoint> basepoints = new System.Collections.Generic.List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Basepoint>();
        foreach (PluginPlacement? placement in this.uploadController.GetUploadState().GetAttachments())
        {
            if (placement == null)
            {
                continue;
            }
            basepoints.Add(new Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Basepoint(placement));
        }
        return basepoints;
    }

    public bool HasBasepoint(Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Basepoint basepoint)
    {
        return this.FindBasepoint(basepoint) != null;
    }

    public PluginPlacement? FindBasepoint(Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Basepoint basepoint)
    {
        BasepointMatcher matcher = new BasepointMatcher();
        matcher.target = basepoint;
        return this.uploadController.GetUploadState().GetAttachments().Find(matcher.MatchesTarget);
    }

    public void SelectBasepoint(Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Basepoint basepoint)
    {
        PluginPlacement? placement = this.FindBasepoint(basepoint);
        if (placement == null)
        {
            Logger.LogError(ResourceStrings.LookupString(-337345226), null);
            return;
        }
        this.selectionTracker.Select(placement);
    }

    private sealed class BasepointMatcher
    {
        public Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Basepoint target;
        internal bool MatchesTarget(PluginPlacement? placement)
        {
            if (placement == null)
            {
                return false;
            }
            return placement.Guid == this.target.Id;
        }
    }
}
