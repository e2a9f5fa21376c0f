using System.Collections.Generic;

namespace Wizard
{
    /// <summary>
    /// How far a building upload has come, as the build progress window (BuildProgressWindow.ApplyBuildResult) shows it:
    /// the stages it went through so far (the last one is the running or the failed one), its state, and the error
    /// message of a failed upload.
    /// </summary>
    public sealed class BuildResult
    {
        public BuildState State;

        public List<BuildStage> Stages;

        public string ErrorMessage;
    }

    /// <summary>The state of a building upload: completed, or failed at its last stage.</summary>
    public enum BuildState
    {
        Completed,
        Failed
    }

    /// <summary>The stages of a building upload, in the order the build progress window lists their titles.</summary>
    public enum BuildStage
    {
        PROPERTIES,
        EXPORTSHEETS,
        EXPORT3D,
        VALIDATION_COMPLEXITY,
        UPLOADING,
        BOXUPLOADING,
        PACKAGING,
        VALIDATING,
        COMPLETE,
        APPLYING_LEVELS
    }
}
