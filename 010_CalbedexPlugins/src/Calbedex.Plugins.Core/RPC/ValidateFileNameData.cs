/*
 * Gives a file name, its GUID as a string, and a long folder id to validate; FolderID defaults to
 * 0.
 */
namespace Calbedex.Plugins.Core.RPC
{
  public class ValidateFileNameData
  {
    string _fileName;
    string _guid;
    long _folderId;

    public string FileName { get => _fileName; set => _fileName = value; }
    public string GUID { get => _guid; set => _guid = value; }
    public long FolderID { get => _folderId; set => _folderId = value; }
  }
}
