/*
 * Request object for importing a file record, tied to ImportFileRecordResult as its result type
 * through RequestBase. It carries the target project id, the file's ids and name, a discipline id,
 * a checksum and a binary slot guid, each as a plain property over a private field with no
 * validation.
 */
#nullable disable
internal sealed class ProjectFileRecord : RequestBase<ImportFileRecordResult>
{
  private long projectId;
  private string fileId;
  private string nativeId;
  private string fileName;
  private long disciplineId;
  private string checkSum;
  private string binarySlotGuid;

  /// <summary>
  /// All seven properties are required data members, so a data-contract serializer rejects input
  /// that lacks any of them.
  /// </summary>
  [System.Runtime.Serialization.DataMember(IsRequired = true)]
  public long ProjectId
  {
    get => this.projectId;
    set => this.projectId = value;
  }

  [System.Runtime.Serialization.DataMember(IsRequired = true)]
  public string FileId
  {
    get => this.fileId;
    set => this.fileId = value;
  }

  [System.Runtime.Serialization.DataMember(IsRequired = true)]
  public string NativeId
  {
    get => this.nativeId;
    set => this.nativeId = value;
  }

  [System.Runtime.Serialization.DataMember(IsRequired = true)]
  public string FileName
  {
    get => this.fileName;
    set => this.fileName = value;
  }

  [System.Runtime.Serialization.DataMember(IsRequired = true)]
  public long DisciplineId
  {
    get => this.disciplineId;
    set => this.disciplineId = value;
  }

  [System.Runtime.Serialization.DataMember(IsRequired = true)]
  public string CheckSum
  {
    get => this.checkSum;
    set => this.checkSum = value;
  }

  [System.Runtime.Serialization.DataMember(IsRequired = true)]
  public string BinarySlotGuid
  {
    get => this.binarySlotGuid;
    set => this.binarySlotGuid = value;
  }
}
