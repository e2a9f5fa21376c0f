/// <summary>
/// Converts request objects into response models, one method per request type. For the four
/// requests whose RequestBase&lt;T&gt; base is shown, the return type equals T: FolderLookupRequest
/// gives FolderListing, ModelIdsRequest gives ModelResponse, ProjectFoldersRequest gives
/// FolderListResponse and ProjectModelsRequest gives ProjectHolder.
/// </summary>
internal interface IEntityMapper {
    ProjectUploadOptions MapProjectRequest(SiteRightsRecord request);

    ProjectListResponse MapFolderRequest(BnaRequest request);

    ProjectContext MapFileRequest(UtRequest request);

    FolderListResponse MapProjectFoldersRequest(ProjectFoldersRequest request);

    LanguageModel MapSettingsRequest(ProjectIdentity request);

    StatusResponse MapStatusRequest(YaRequest request);

    RecentProjectsState MapSessionRequest(AchRequest request);

    UploadLogEntry MapUserRequest(ProjectNotice request);

    ModelImportInfo MapCommentRequest(UploadDataRequest request);

    ModelRecord MapModelRequest(ProjectIdentityRecord request);

    ProjectHolder MapProjectModelsRequest(ProjectModelsRequest request);

    ValidationReport MapValidationRequest(ProjectInfo3 request);

    FlowSettings MapTaskRequest(ProjectScope request);

    ValidationContext2 MapClashRequest(ProjectInfo2 request);

    ModelResponse MapModelIdsRequest(ModelIdsRequest request);

    FolderListing MapFolderLookupRequest(FolderLookupRequest request);
}
