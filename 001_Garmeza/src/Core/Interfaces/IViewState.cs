/// <summary>
/// View state: name, optional selected item, zoom, refresh and a dirty flag.
/// </summary>
internal interface IViewState {
    string GetViewName();

    LongId? GetSelectedItem();

    void Refresh();

    void SetZoom(double zoom);

    bool IsDirty();
}
