/*
 * File metadata: native CAD name, title, file name and native GUID, plus a property lookup by
 * LongId.
 */
using System.Web;

public interface IFileMetadata
{
	string NativeCadName { get; }
	string Title { get; }
	string FileName { get; }
	string NativeFileGuid { get; }

	Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Property GetPropertyIfExists(LongId propertyId);
}
