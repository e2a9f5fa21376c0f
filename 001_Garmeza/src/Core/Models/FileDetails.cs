/*
 * File details extending FileRequestBase with an id, a name, an update time and a discipline id.
 */
using System;

internal sealed class FileDetails : FileRequestBase {
    public string FileId;
    public string FileName;
    public DateTime UpdatedDate;
    public long DisciplineId;
}
