/*
 * Describes an existing file in a project through four values: project id, file id, file name and
 * discipline id. Each is marked as a required data member for serialization and is stored exactly
 * as set, with no checks.
 */
using System.Runtime.Serialization;

internal sealed class ProjectFile : RequestBase<ExistingFileRequest>
{
  private long projectId;
  private string fileId;
  private string fileName;
  private long disciplineId;
  [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
  public long ProjectId
  {
    get { return projectId; }
    set { projectId = value; }
  }

  [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
  public string FileId
  {
    get { return fileId; }
    set { fileId = value; }
  }

  [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
  public string FileName
  {
    get { return fileName; }
    set { fileName = value; }
  }

  [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
  public long DisciplineId
  {
    get { return disciplineId; }
    set { disciplineId = value; }
  }
}
