/*
 * Item exposed to the plugin, with a LongId context, a name, a description, enabled, visible,
 * selected and locked flags, optional parent and linked ids, and a feature list, each read and
 * written through a getter and setter pair.
 */
using System.Collections.Generic;

public interface IPluginItem {
    LongId GetItemContext();

    void SetItemContext(LongId id);

    string Name {
        get;
        set;
    }

    string GetDescription();

    void SetDescription(string description);

    bool IsEnabled();

    void SetEnabled(bool enabled);

    bool IsVisible();

    void SetVisible(bool visible);

    bool IsSelected();

    void SetSelected(bool selected);

    long? GetParentId();

    void SetParentId(long? id);

    List<PluginFeature> GetPluginFeatures();

    void SetPluginFeatures(List<PluginFeature> features);

    long? GetLinkedId();

    void SetLinkedId(long? id);

    bool IsLocked();

    void SetLocked(bool locked);
}
