/*
 * Wraps an uploaded file with its IFC configuration, read once from the source file at
 * construction, plus a source path and selection and link flags. The path starts null and both
 * flags false. Path and selection change only through the Update methods, while the link flag has
 * a public setter.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;

public sealed class IfcFileEntry : FileUploadItem
{
    private string _ifcConfiguration;
    private string _sourcePath;
    private bool _isSelected;
    private bool _isLinked;

    public IfcFileEntry(PluginWeb_File file) : base(file)
    {
        SetIfcConfiguration(file.IFCConfiguration);
    }

    public string GetIfcConfiguration()
    {
        return _ifcConfiguration;
    }

    private void SetIfcConfiguration(string ifcConfiguration)
    {
        _ifcConfiguration = ifcConfiguration;
    }

    public string GetSourcePath()
    {
        return _sourcePath;
    }

    private void SetSourcePath(string sourcePath)
    {
        _sourcePath = sourcePath;
    }

    public bool GetIsSelected()
    {
        return _isSelected;
    }

    private void SetIsSelected(bool isSelected)
    {
        _isSelected = isSelected;
    }

    public bool GetIsLinked()
    {
        return _isLinked;
    }

    public void SetIsLinked(bool isLinked)
    {
        _isLinked = isLinked;
    }

    public void UpdateSourcePath(string sourcePath)
    {
        SetSourcePath(sourcePath);
    }

    public void UpdateIsSelected(bool isSelected)
    {
        SetIsSelected(isSelected);
    }
}
