// The enums of the older SourceCode/Model/BoxUploadData.cs (which stays out of the build: its classes are older copies of Models/*).
namespace Calbedex.Plugins.Core.Client.Build.Models;

public enum PropertyType
{
    Text = 1,
    Date = 2,
    List = 3,
    Folder = 4
}

public enum RollbackResponse
{
    UnknownError = 0,
    UploadInProgress = 1,
    UploadAlreadyCommitted = 2,
    RollbackSuccessful = 3
}
