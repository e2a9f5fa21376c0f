/*
 * SelectionTracker holds the currently selected placement and, when the settings supply a suffix,
 * an attachment matched by that Guid. Select changes the selection, logs it and raises Changed
 * with the new Guid. Initialize sets the state directly without raising the event. Position and
 * elevation are derived from the selection's anchors and weight through ComputePosition.
 */
using System;

public sealed class SelectionTracker
{
    private PluginPlacement _selected;
    private PluginPlacement _nearest;
    private bool _isFilterSet;

    private event EventHandler<TextEventArgs> Changed;

    public void AddChanged(EventHandler<TextEventArgs> handler)
    {
        Changed += handler;
    }

    public void RemoveChanged(EventHandler<TextEventArgs> handler)
    {
        Changed -= handler;
    }

    public IElementInfo Selected()
    {
        return _selected;
    }

    public IElementInfo Nearest()
    {
        return _nearest;
    }

    public bool IsFilterSet()
    {
        return _isFilterSet;
    }

    public bool HasPosition()
    {
        // True only when a placement is selected, because ComputePosition returns the selection
        // itself.
        return ComputePosition(out _, out _) != null;
    }

    public double GetElevation()
    {
        // With nothing selected, the position stays the zero vector, so the elevation is 0.
        ComputePosition(out _, out Vector3D position);
        return position.Y;
    }

    public string GetName()
    {
        if (_selected == null)
        {
            return ResourceStrings.LookupString(-337343963);
        }

        return _selected.Name;
    }

    public void Select(PluginPlacement placement)
    {
        if (placement == null)
        {
            throw new ArgumentNullException(ResourceStrings.LookupString(-337343976));
        }

        // Selecting a placement equal to the current one does nothing: no log entry and no event.
        if (Equals(_selected, placement))
        {
            return;
        }

        PluginPlacement previous = _selected;
        _selected = placement;
        Logger.LogInfo(string.Format(ResourceStrings.LookupString(-337343981), _selected, previous), null);

        if (Changed != null)
        {
            Changed.Invoke(this, new TextEventArgs(_selected.Guid));
        }
    }

    internal IElementInfo ComputePosition(out double angle, out Vector3D position)
    {
        angle = 0d;
        position = Vector3D.Zero();

        if (_selected != null)
        {
            angle = _selected.Weight;
            position = _selected.StartAnchor;
            // The weight serves as a rotation angle. The end anchor is rotated by it and
            // subtracted from the start anchor, and the result is turned a further quarter turn.
            position = position - AngleMath.Rotation(angle).Apply(_selected.EndAnchor);
            position = AngleMath.Rotation(Math.PI / 2).Apply(position);
        }

        // A quarter turn is added even when nothing is selected, so an empty selection yields an
        // angle of π/2.
        angle = angle + Math.PI / 2;
        return _selected;
    }

    /// <summary>
    /// Assigns the placement without raising Changed. If settings is null, the filter flag and the
    /// nearest match keep their earlier values. The match is looked up only when a suffix is set
    /// and an import result is given.
    /// </summary>
    internal void Initialize(PluginPlacement placement, ImportResult importResult, UploadSettings settings)
    {
        _selected = placement;
        if (settings != null)
        {
            string guid = settings.GetDefaultSuffix();
            _isFilterSet = !string.IsNullOrEmpty(guid);
            if (_isFilterSet && importResult != null)
            {
                _nearest = importResult.GetAttachments().Find(item => item.Guid == guid);
                if (_nearest == null)
                {
                    Logger.LogError(ResourceStrings.LookupString(-337343897) + guid + ResourceStrings.LookupString(-337343809), null);
                }
            }
        }
    }
}
