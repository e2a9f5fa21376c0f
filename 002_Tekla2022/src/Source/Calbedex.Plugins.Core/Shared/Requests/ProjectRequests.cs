/*
 * Request objects that each carry a ProjectID, some also folder or building model ids. The
 * RequestBase type argument fixes the response type, and each one matches the result of the
 * IModelMapper method that takes that request.
 */
using System.Collections.Generic;

internal sealed class ProjectIdFolderRequest : RequestBase<FolderContainer>
{
    public long ProjectID;
}

internal sealed class BuildingModelsRequest : RequestBase<UploadResponse>
{
    public long ProjectID;
    public List<long> BuildingModelIds;
}

internal sealed class FolderProjectRequest : RequestBase<FolderProjectResponse>
{
    public long ProjectID;
    public long FolderID;
}

internal sealed class ProjectLanguageRequest : RequestBase<LanguageTranslation>
{
    public long ProjectID;
}

internal sealed class ProjectIdRequest2 : RequestBase<ProjectHolder>
{
    public long ProjectID;
}

internal sealed class ProjectDataRequest : RequestBase<ReportOutcome>
{
    public long ProjectID;
}
