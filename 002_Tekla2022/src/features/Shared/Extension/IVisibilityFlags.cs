using System.Collections.Generic;

/// <summary>
/// The upload settings of a project folder (see ImportJob and UploadSettingsMapper.ToUploadSettings):
/// the project, the allowed drawing and model extensions, and the flags of the upload dialog.
/// </summary>
internal interface IVisibilityFlags
{
    LongId Source { get; }

    /// <summary>Allowed drawing extensions.</summary>
    List<string> Messages { get; }

    /// <summary>Allowed model extensions.</summary>
    List<string> Warnings { get; }

    bool GetShowHidden();

    bool GetIsLocked();

    bool GetIsSelected();
}
