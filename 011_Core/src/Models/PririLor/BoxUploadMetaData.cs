/*
 * Collects metadata for one upload: a file name, a property list, a PDF file path and several
 * optional entity ids that stay null until set.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
	internal class BoxUploadMetaData
	{
		public string Filename { get; set; }

		public EntityId? MasterID { get; set; }

		public EntityId? AreaFileID { get; set; }

		public EntityId? FolderID { get; set; }

		/// <summary>
		/// Not initialized, so it is null until assigned.
		/// </summary>
		public List<KeyValueRpc_IdString> Properties { get; set; }

		public EntityId? StatusCodeID { get; set; }

		public string DbePdfFilePath { get; set; }

		public EntityId? UploadLogID { get; set; }

		public EntityId? SelectedPackageID { get; set; }
	}
}
