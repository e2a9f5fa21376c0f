/*
 * Request-to-result operations for a project: user groups, disciplines, importing a file record,
 * finding an existing file, listing file responses, getting a file reference and getting download
 * info. Each method takes one request object and returns one result object; GetDownloadInfo
 * returns a ResponseType carrying the URL, file name, native id, discipline id and checksum.
 */
using System.Web;

using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using FluentValidation;
using Newtonsoft.Json;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

internal interface IModelImporter
{
	UserGroupContainer GetUserGroups(ProjectEntry entry);
	UserDisciplineProvider GetDisciplines(ProjectRequest2 request);
	ImportFileRecordResult ImportFileRecord(ProjectFileRecord record);
	ExistingFileRequest GetExistingFile(ProjectFile file);
	FileResponseBatch GetFileResponses(ProjectRequest request);
	FileReference GetFileReference(ProjectFileRequest2 request);
	ResponseType GetDownloadInfo(ProjectFileRequest request);
}
