/*
 * A request for a project file, holding its ids, name, discipline, checksum and slot guid.
 */
using System.Runtime.Serialization;

internal sealed class ProjectFile2 : RequestBase<RecordKey>
{
	/// <summary>
	/// IsRequired makes data contract deserialization fail when a member is absent.
	/// </summary>
	[DataMember(IsRequired = true)]
	public long ProjectId { get; set; }

	[DataMember(IsRequired = true)]
	public string FileId { get; set; }

	[DataMember(IsRequired = true)]
	public string NativeId { get; set; }

	[DataMember(IsRequired = true)]
	public string FileName { get; set; }

	[DataMember(IsRequired = true)]
	public long DisciplineId { get; set; }

	[DataMember(IsRequired = true)]
	public string CheckSum { get; set; }

	[DataMember(IsRequired = true)]
	public string BinarySlotGuid { get; set; }
}
