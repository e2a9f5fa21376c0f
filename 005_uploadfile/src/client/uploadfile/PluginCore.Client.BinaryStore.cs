/*
 * Sends files to a remote binary store as RPC commands. BinaryStoreService is the public entry
 * point: it holds one ExtendedBinaryUploadClient built from a URL and an optional timeout, and
 * forwards each call to it. BinaryUploadClient turns each call into a named, versioned command
 * with its arguments and sends it through the base client's SendCommandXml. The extended client
 * applies the timeout and turns an "InvalidInput" server result into an exception.
 */
using System;
using CalbedexShared.RPC;
using Calbedex.Plugins.Core.Client.BinaryStore.API;
using System.Xml.Linq;
using Calbedex.Plugins.Core.Client.Shared.Exceptions;

namespace Calbedex.Plugins.Core.Client.BinaryStore
{
    // ##################################### Public API (entry point) #####################################
    public class BinaryStoreService : Calbedex.Plugins.Core.Client.BinaryStore.API.IBinaryStoreService
    {
        /// <summary>
        /// Created once in the constructor and reused for every upload this service makes.
        /// </summary>
        private readonly ExtendedBinaryUploadClient _client;
        public BinaryStoreService(string serviceUrl, TimeSpan? timeout = null)
        {
            _client = new ExtendedBinaryUploadClient(serviceUrl, timeout);
        }
        public void Upload(byte[] fileData, string filename, string slotGuid, string checksum)
        {
            // A whole-file upload goes out as the Upload3 command, with the checksum passed
            // through unchanged.
            _client.Upload3(fileData, filename, slotGuid, checksum);
        }
        public void UploadPart(byte[] fileData, string filename, string slotGuid, long offset, long totalsize, string checksum)
        {
            // Parts go out as UploadPart2, the command that carries a checksum, not as the
            // checksum-free UploadPart.
            _client.UploadPart2(fileData, filename, slotGuid, offset, totalsize, checksum);
        }
    }


    #region Internal class

    /// <summary>
    /// Binary Upload ServicePlugin Client
    /// </summary>
    internal class BinaryUploadClient : BaseClient
    {
        /// <summary>
        /// This version number is stamped on every command that NewCommand builds.
        /// </summary>
        protected int _version = 1;

        public BinaryUploadClient(string serviceurl, string commandPrefix = null)
            : base(serviceurl, commandPrefix, false)
        {
        }


        protected CalbedexShared.RPC.BaseClient.CommandBuilder NewCommand(string name)
        {
            return new CalbedexShared.RPC.BaseClient.CommandBuilder(name, _version);
        }
        #region Command List from Service

        public void MultiPartCancelUpload(string slotGuid, string filename)
        {
            base.SendCommandXml(NewCommand("MultiPartCancelUpload").AddArgumentSimple("slotGuid", slotGuid).AddArgumentSimple("filename", filename));
        }


        public void Upload3(byte[] fileData, string filename, string slotGuid, string checksum)
        {

            // The file bytes go in through AddArgument<byte[]>; the name, slot and checksum are
            // added as simple arguments.
            base.SendCommandXml(NewCommand("Upload3").AddArgument<byte[]>("fileData", fileData).AddArgumentSimple("filename", filename).AddArgumentSimple("slotGuid", slotGuid).AddArgumentSimple("checksum", checksum));

        }


        /// <summary>
        /// Sends the same arguments as UploadPart2 except the checksum.
        /// </summary>
        public void UploadPart(byte[] fileData, string filename, string slotGuid, long offset, long totalsize)
        {

            base.SendCommandXml(NewCommand("UploadPart").AddArgument<byte[]>("fileData", fileData).AddArgumentSimple("filename", filename).AddArgumentSimple("slotGuid", slotGuid).AddArgumentSimple<long>("offset", offset).AddArgumentSimple<long>("totalsize", totalsize));

        }


        public void UploadPart2(byte[] fileData, string filename, string slotGuid, long offset, long totalsize, string checksum)
        {

            base.SendCommandXml(NewCommand("UploadPart2").AddArgument<byte[]>("fileData", fileData).AddArgumentSimple("filename", filename).AddArgumentSimple("slotGuid", slotGuid).AddArgumentSimple<long>("offset", offset).AddArgumentSimple<long>("totalsize", totalsize).AddArgumentSimple("checksum", checksum));

        }
        #endregion
    }
    #endregion
}

namespace Calbedex.Plugins.Core.Client.BinaryStore.API
{
    public interface IBinaryStoreService
    {
        void Upload(byte[] fileData, string filename, string slotGuid, string checksum);
        void UploadPart(byte[] fileData, string filename, string slotGuid, long offset, long totalsize, string checksum);
    }

    internal class ExtendedBinaryUploadClient : BinaryUploadClient
    {
        public ExtendedBinaryUploadClient(string serviceUrl, TimeSpan? timeout) : base(serviceUrl, null)
        {
            if (timeout != null)
            {
                // The timeout is applied only when it is positive; null, zero or negative leaves
                // the base client's TimeoutMilis as it is. For example, TimeSpan.FromSeconds(90)
                // sets TimeoutMilis to 90000.
                if (timeout.Value.TotalMinutes > 0)
                {
                    TimeoutMilis = (int)timeout.Value.TotalMilliseconds;
                }
            }
        }

        public override bool HandleServerError(string result, string message, XElement command, string url)
        {
            // Only the "InvalidInput" result throws; any other result returns false.
            if (result == "InvalidInput")
            {
                throw new InvalidInputException(message, command, url);
            }
            return false;
        }

    }
}
