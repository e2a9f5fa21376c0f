/*
 * Each method builds a named command through NewCommand, adds its arguments in a fixed order under
 * the argument names the server sees, and sends it with the inherited SendCommandXml.
 */
using CalbedexShared.RPC;
using System;

namespace Calbedex.Plugins.Core.Client.Bim.GeneratedClients
{
	internal class BinaryUploadClient : BaseClient
	{
		/// <summary>
		/// Every command created by NewCommand is stamped with this value. It is protected, so a
		/// subclass can change it before building commands.
		/// </summary>
		protected int _version = 1;

		public BinaryUploadClient(string serviceurl) : base(serviceurl, false) {}

		/// <summary>
		/// Reads _version each time it is called, so a later change to _version affects only
		/// commands built after that change.
		/// </summary>
		protected CommandBuilder NewCommand(string name) { return new CommandBuilder(name, _version); }

		public void MultiPartCancelUpload(String slotGuid, String filename)
		{
			// The argument is named "filename" in lower case, unlike the fileName parameter of the
			// public service.
			SendCommandXml(NewCommand("MultiPartCancelUpload")
				.AddArgumentSimple("slotGuid", slotGuid)
					.AddArgumentSimple("filename", filename));
		}

		public void Upload3(byte[] fileData, String filename, String slotGuid, String checksum)
		{
			// The byte array goes through the generic AddArgument, while the string arguments use
			// AddArgumentSimple.
			SendCommandXml(NewCommand("Upload3")
				.AddArgument<byte[]>("fileData", fileData)
					.AddArgumentSimple("filename", filename)
						.AddArgumentSimple("slotGuid", slotGuid)
							.AddArgumentSimple("checksum", checksum));
		}

		public void UploadPart(byte[] fileData, String filename, String slotGuid, long offset, long totalsize)
		{
			// Offset and totalsize are sent as long values, so positions past the int range can be
			// described.
			SendCommandXml(NewCommand("UploadPart")
				.AddArgument<byte[]>("fileData", fileData)
					.AddArgumentSimple("filename", filename)
						.AddArgumentSimple("slotGuid", slotGuid)
							.AddArgumentSimple("offset", offset)
								.AddArgumentSimple("totalsize", totalsize));
		}

		public void UploadPart2(byte[] fileData, String filename, String slotGuid, long offset, long totalsize, String checksum)
		{
			// Takes the same arguments as UploadPart, with checksum appended last.
			SendCommandXml(NewCommand("UploadPart2")
				.AddArgument<byte[]>("fileData", fileData)
					.AddArgumentSimple("filename", filename)
						.AddArgumentSimple("slotGuid", slotGuid)
							.AddArgumentSimple("offset", offset)
								.AddArgumentSimple("totalsize", totalsize)
									.AddArgumentSimple("checksum", checksum));
		}
	}
}
