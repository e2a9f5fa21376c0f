/*
 * Extends ComponentInfo with an IFC configuration string, a file name and validity and selection
 * flags. The configuration is read once from the source file in the constructor. The file name and
 * validity can only be changed through ApplyFileName and ApplyValid, while the selection flag is
 * set directly.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;

public sealed class IfcUploadFile : ComponentInfo
{
    private string ifcConfiguration;

    private string fileName;

    private bool valid;

    private bool selected;

    /// <summary>
    /// The base constructor runs first. A null file fails, at the latest, when its IFCConfiguration
    /// is read.
    /// </summary>
    public IfcUploadFile (PluginWeb_File file)
        : base(file)
    {
        SetIfcConfiguration(file.IFCConfiguration);
    }

    public string GetIfcConfiguration ()
    {
        return ifcConfiguration;
    }

    private void SetIfcConfiguration (string value)
    {
        ifcConfiguration = value;
    }

    public string GetFileName ()
    {
        return fileName;
    }

    private void SetFileName (string value)
    {
        fileName = value;
    }

    public bool IsValid ()
    {
        return valid;
    }

    private void SetValid (bool value)
    {
        valid = value;
    }

    public bool IsSelected ()
    {
        return selected;
    }

    public void SetSelected (bool value)
    {
        selected = value;
    }

    public void ApplyFileName (string value)
    {
        SetFileName(value);
    }

    public void ApplyValid (bool value)
    {
        SetValid(value);
    }
}
