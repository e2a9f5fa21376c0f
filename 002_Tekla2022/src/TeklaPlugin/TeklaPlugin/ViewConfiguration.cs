/*
 * Holds the mutable state of one view behind get/set pairs: scene bounds, selection, camera mode,
 * position, lens settings and display options. Only SetScene, SetSelection, SetCamera and
 * SetPosition raise dirty flags. Nothing in this class clears those flags, so they stay set until
 * outside code resets them. The other setters just store their value. The constructor sets the
 * defaults: angle 0, a default viewport, a pass-through filter, letterbox fit, focal length 50 and
 * not initialized.
 */
using System;
using System.Collections.Generic;

internal class ViewConfiguration
{
    private BoundingBox3 scene;
    /// <summary>
    /// Nullable, so having no selection is a valid state; SetSelection(null) still marks the scene
    /// dirty.
    /// </summary>
    private SelectionKey? selection;
    private AnchorMode camera;
    private Vector32 position;
    /// <summary>
    /// Raised by both SetScene and SetSelection, so a selection change looks the same as new scene
    /// bounds to whoever reads the flag.
    /// </summary>
    internal bool IsSceneDirty;
    internal bool IsCameraDirty;
    internal bool IsPositionDirty;
    internal bool HasPendingChanges;
    /// <summary>
    /// Starts as an empty dictionary. GetOptions returns this same instance, so callers can add
    /// entries in place. SetOptions replaces it outright, and that includes replacing it with null.
    /// </summary>
    private Dictionary<string, string> options = new Dictionary<string, string>();
    private string label;
    private string tag;
    private bool visible;
    private ImageFitMode aspectMode;
    /// <summary>
    /// Takes a key and a boolean and returns a boolean; the constructor's default returns the
    /// boolean unchanged and ignores the key.
    /// </summary>
    private Func<string, bool, bool> filter;
    private bool initialized;
    /// <summary>
    /// The constructor does not set this, so scale starts at 0 while level starts at 1.
    /// </summary>
    private double scale;
    private int level = 1;
    private double angle;
    private Viewport viewport;
    private double focalLength;

    public bool isLocked;

    public ViewConfiguration()
    {
        SetAngle(0);
        SetViewport(default(Viewport));
        SetFilter((key, value) => value);
        SetAspectMode(ImageFitMode.Letterbox);
        SetFocalLength(50);
        SetInitialized(false);
    }

    public string GetLabel()
    {
        return this.label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public string GetTag()
    {
        return this.tag;
    }

    public void SetTag(string value)
    {
        tag = value;
    }

    public bool GetVisible()
    {
        return this.visible;
    }

    public void SetVisible(bool value)
    {
        visible = value;
    }

    public Dictionary<string, string> GetOptions()
    {
        return this.options;
    }

    public void SetOptions(Dictionary<string, string> value)
    {
        options = value;
    }

    public BoundingBox3 GetScene()
    {
        return this.scene;
    }

    public void SetScene(BoundingBox3 value)
    {
        scene = value;
        IsSceneDirty = true;
    }

    public SelectionKey? GetSelection()
    {
        return this.selection;
    }

    public void SetSelection(SelectionKey? value)
    {
        selection = value;
        IsSceneDirty = true;
    }

    public AnchorMode GetCamera()
    {
        return this.camera;
    }

    public void SetCamera(AnchorMode value)
    {
        camera = value;
        IsCameraDirty = true;
    }

    public ImageFitMode GetAspectMode()
    {
        return this.aspectMode;
    }

    public void SetAspectMode(ImageFitMode value)
    {
        aspectMode = value;
    }

    public Func<string, bool, bool> GetFilter()
    {
        return this.filter;
    }

    public void SetFilter(Func<string, bool, bool> value)
    {
        filter = value;
    }

    public bool GetInitialized()
    {
        return this.initialized;
    }

    public void SetInitialized(bool value)
    {
        initialized = value;
    }

    public double GetScale()
    {
        return this.scale;
    }

    public void SetScale(double value)
    {
        scale = value;
    }

    public int GetLevel()
    {
        return this.level;
    }

    public void SetLevel(int value)
    {
        level = value;
    }

    public double GetAngle()
    {
        return this.angle;
    }

    public void SetAngle(double value)
    {
        angle = value;
    }

    public Viewport GetViewport()
    {
        return this.viewport;
    }

    public void SetViewport(Viewport value)
    {
        viewport = value;
    }

    public double GetFocalLength()
    {
        return this.focalLength;
    }

    public void SetFocalLength(double value)
    {
        focalLength = value;
    }

    public Vector32 GetPosition()
    {
        return this.position;
    }

    public void SetPosition(Vector32 value)
    {
        position = value;
        // Only a position change raises IsPositionDirty; SetAngle, SetFocalLength and SetViewport
        // leave every flag untouched.
        IsPositionDirty = true;
    }
}
