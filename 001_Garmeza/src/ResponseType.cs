/*
 * Download answer with a URL, file name, native id, discipline id and checksum.
 */
using System.Web;

internal sealed class ResponseType:FileRequestBase
{
	public string DownloadUrl;
	public string FileName;
	public string NativeId;
	public long DisciplineId;
	public string CheckSum;
}
