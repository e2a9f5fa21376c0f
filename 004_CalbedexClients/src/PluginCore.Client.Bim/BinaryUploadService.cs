/*
 * A public upload facade that passes cancel, whole-file and offset-based part-upload calls
 * straight to one internal RPC client, which is created once from the service URL and the optional
 * timeout.
 */
using Calbedex.Plugins.Core.Client.Bim.GeneratedClients;
using System;

namespace Calbedex.Plugins.Core.Client.Bim
{
    public class BinaryUploadService
	{
		/// <summary>
		/// The only state. Every method delegates to it, so it carries the configured timeout and
		/// the server-error handling.
		/// </summary>
		private readonly ExtendedBinaryUploadClient _cadClient;
		public BinaryUploadService(string serviceUrl, TimeSpan? timeout = null)
        {
			_cadClient = new ExtendedBinaryUploadClient(serviceUrl, timeout);
		}

		public void MultiPartCancelUpload(string slotGuid, string fileName)
		{
			_cadClient.MultiPartCancelUpload(slotGuid, fileName);
		}

		public void Upload3(byte[] fileData, string fileName, string slotGuid, string checksum)
		{
			_cadClient.Upload3(fileData, fileName, slotGuid, checksum);
		}
		/// <summary>
		/// The caller picks offset and totalSize for each chunk. For example, a 10 MB file sent in
		/// 4 MB parts uses offsets 0, 4194304 and 8388608, each with totalSize 10485760.
		/// </summary>
		public void UploadPart(byte[] fileData, string fileName, string slotGuid, long offset, long totalSize)
		{
			_cadClient.UploadPart(fileData, fileName, slotGuid, offset, totalSize);
		}
		public void UploadPart2(byte[] fileData, string fileName, string slotGuid, long offset, long totalSize, string checksum)
		{
			_cadClient.UploadPart2(fileData, fileName, slotGuid, offset, totalSize, checksum);
		}
	}
}
