using Calbedex.Plugins.Core.Upload.RPC.Models;

/// <summary>
/// The export settings of one model of a document (PluginDocument.Records): the model's guid, the rotation
/// and origin of the selected base point, the model's own offset, and the name that its export goes under.
/// </summary>
public sealed class DefaultRule
{
    public string Guid;

    // name of the model
    public string Name;

    // rotation of the base point (radians)
    public double Rotation;

    // position of the base point
    public Vector3D Origin;

    // offset of the model
    public Vector3D Offset;

    private string exportName;

    public string GetExportName()
    {
        return exportName;
    }

    /// <summary>
    /// The settings of the model that <paramref name="section"/> describes, exported with the base point at
    /// <paramref name="origin"/>, rotated by <paramref name="rotation"/>; <paramref name="model"/> is the
    /// model's file on the web page, if any.
    /// </summary>
    public static DefaultRule FromSection(ReportSection section, PluginWeb_File model, double rotation, Vector3D origin)
    {
        DefaultRule rule = new DefaultRule();
        rule.Guid = section.Guid;
        rule.Name = section.Name;
        rule.Rotation = rotation;
        rule.Origin = origin;
        rule.Offset = section.GetHeader();
        rule.exportName = model != null && !string.IsNullOrEmpty(model.FileName) ? model.FileName : section.Name;
        return rule;
    }
}
