/*
 * Uploads a whole byte array to a URL, or uploads one chunk placed by offset within totalSize with
 * a checksum.
 */
using System.Web;

internal interface IFileUploader
{
	void UploadFile(byte[] data, string fileName, string contentType, string uploadUrl);
	void UploadChunk(byte[] data, string fileName, string uploadId, long offset, long totalSize, string checksum);
}
