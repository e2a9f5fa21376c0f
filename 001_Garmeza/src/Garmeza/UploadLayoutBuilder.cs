/*
 * Builds the upload layout by creating a fresh draft, letting a ColumnUploader and then each
 * registered provider add columns and buttons to it, and sorting both lists by SortPriority. The
 * draft from the last BuildLayout call is kept, so FindButton can map a button id back to the
 * provider that supplied it; before any build, FindButton returns null. Providers have to be added
 * before BuildLayout to take part. The draft drops a column whose PropertyDefinitionMasterId is
 * already present, or a button whose Id is already registered, and logs it instead of throwing.
 */
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Config;
using Calbedex.Plugins.Core.Upload.RPC.Models;

public sealed class UploadLayoutBuilder
{
    /// <summary>
    /// Replaced on every BuildLayout call, so buttons from an earlier build stop resolving after
    /// the next build.
    /// </summary>
    private LayoutDraft layoutDraft;

    private readonly List<IPluginEventSink> providers = new List<IPluginEventSink>();

    public UploadLayoutBuilder()
    {
    }

    public void AddProvider(IPluginEventSink provider)
    {
        this.providers.Add(provider);
    }

    internal IWebCustomButtonProvider FindButton(string buttonId)
    {
        if (this.layoutDraft != null && this.layoutDraft.GetButtons().ContainsKey(buttonId))
        {
            return this.layoutDraft.GetButtons()[buttonId];
        }
        return null;
    }

    internal PluginWeb_UploadLayout BuildLayout(UploadPluginBase plugin, List<FilePropertyHandler> files)
    {
        this.layoutDraft = UploadLayoutBuilder.LayoutDraft.Create();
        // ColumnUploader always runs before the providers, so when two entries clash its entry
        // wins, because the draft keeps the first one added.
        new ColumnUploader().Configure(this.layoutDraft, plugin, files);
        foreach (IPluginEventSink provider in this.providers)
        {
            provider.Configure(this.layoutDraft, plugin, files);
        }
        // OrderBy is a stable sort, so items with equal SortPriority keep the order in which they
        // were added.
        this.layoutDraft.Layout.CustomColumns = (from id in this.layoutDraft.Layout.CustomColumns
                                                 orderby id.SortPriority
                                                 select id).ToList<PluginWeb_CustomColumn>();
        this.layoutDraft.Layout.CustomButtons = (from id in this.layoutDraft.Layout.CustomButtons
                                                 orderby id.SortPriority
                                                 select id).ToList<PluginWeb_CustomButton>();
        return this.layoutDraft.Layout;
    }

    /// <summary>
    /// Sink passed to each configurer. It gathers columns and buttons into Layout and remembers
    /// which provider owns each button id.
    /// </summary>
    private sealed class LayoutDraft : IPropertyMappingSink
    {
        internal PluginWeb_UploadLayout Layout;

        private readonly Dictionary<string, IWebCustomButtonProvider> buttons = new Dictionary<string, IWebCustomButtonProvider>();

        private LayoutDraft()
        {
        }

        internal static LayoutDraft Create()
        {
            LayoutDraft draft = new LayoutDraft();
            draft.Layout = new PluginWeb_UploadLayout();
            draft.Layout.CustomButtons = new List<PluginWeb_CustomButton>();
            draft.Layout.CustomColumns = new List<PluginWeb_CustomColumn>();
            draft.Layout.ShowSplashScreen = UserConfig.GetAndSetProperty<bool>((UserConfig setWith) => setWith.FirstTimeOpeningUpload, false);
            draft.Layout.DisplayViews = UserConfig.GetProperty<bool>((UserConfig setWith) => setWith.ShowViewsInUI);
            return draft;
        }

        public IReadOnlyDictionary<string, IWebCustomButtonProvider> GetButtons()
        {
            return this.buttons;
        }

        public void AddCustomColumn(PluginWeb_CustomColumn column)
        {
            if (this.Layout == null || column == null)
            {
                return;
            }
            // Columns are matched on PropertyDefinitionMasterId, not on name, and a later column
            // with the same id is dropped with only a debug log.
            if (this.Layout.CustomColumns.Find((PluginWeb_CustomColumn id) => (long)id.PropertyDefinitionMasterId == (long)column.PropertyDefinitionMasterId) == null)
            {
                this.Layout.CustomColumns.Add(column);
                return;
            }
            Logger.LogDebug(string.Format("Field name {0} is already in use for PropertyDefinitionMasterId {1}", column.Name, column.PropertyDefinitionMasterId), null);
        }

        /// <summary>
        /// Adds the provider's custom button to the layout and records the provider under the
        /// button's Id so FindButton can return it later.
        /// </summary>
        public void AddColumn(IWebCustomButtonProvider provider)
        {
            if (provider == null || this.Layout == null)
            {
                return;
            }
            PluginWeb_CustomButton pluginWeb_CustomButton = provider.GetCustomButton();
            // A provider that yields no button is logged and skipped.
            if (pluginWeb_CustomButton == null)
            {
                Logger.LogError(string.Format("Cannot add CustomButton {0} from form {1}", pluginWeb_CustomButton?.Id, provider), null);
                return;
            }
            // Button ids must be unique: the first provider registered for an id keeps it, and
            // later ones are rejected.
            if (this.buttons.ContainsKey(pluginWeb_CustomButton.Id))
            {
                Logger.LogError("Duplicate CustomButton ID's, the ID must be unique " + pluginWeb_CustomButton.Id, null);
                return;
            }
            // The list and the dictionary are updated together, so every listed button can be
            // resolved by its id.
            this.Layout.CustomButtons.Add(pluginWeb_CustomButton);
            this.buttons.Add(pluginWeb_CustomButton.Id, provider);
        }

        public void SetColumnsVisible(bool visible)
        {
            if (this.Layout == null)
            {
                return;
            }
            this.Layout.DisplayViewSlider = visible;
            // Showing the slider forces DisplayViews on, while hiding it leaves DisplayViews as it
            // was. For example, visible=true gives true; visible=false keeps the current value.
            this.Layout.DisplayViews = (!this.Layout.DisplayViewSlider || this.Layout.DisplayViews);
        }
    }
}
