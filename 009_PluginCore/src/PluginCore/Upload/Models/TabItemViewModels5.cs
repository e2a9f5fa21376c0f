/*
 * Fixed negative property IDs; counting up from -996, CalbedexLevel is -995 and UploadDate is
 * -989.
 */
namespace PluginCore.Upload.RPC.Models
{
	internal enum CustomPropertyId
	{
		IfcModelPropertyConfig = -998,
		ActiveViewPropertyId = -997,
		BoxFolderPropertyConfig = -996,
		CalbedexLevel,
		Discipline,
		Subdiscipline,
		DrawingNumber,
		FileName,
		FileVersion,
		UploadDate
	}
}
