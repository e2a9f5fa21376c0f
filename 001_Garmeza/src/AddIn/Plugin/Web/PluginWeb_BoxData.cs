/*
 * Builds a flat box record from either a PropertyDraft or a ProjectRecord through two static From
 * factories, copying name, folder id, path, master id, version text and status fields. Both
 * factories treat a folder id of -1 as the no-folder marker and then force Path to "0".
 */
using System.Linq;
using System.Runtime.Serialization;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    public class PluginWeb_BoxData
    {
		private string _boxName = string.Empty;

		private LongId? _masterId;

		private bool _statusCodeRequired;

		/// <summary>
		/// Defaults match the no-folder case, with folder id -1 and path and version "0", so an
		/// instance built without From already reads as having no folder.
		/// </summary>
		private LongId? _folderId = (LongId)(-1L);

		private LongId? _selectedStatusId;

		private string _path = "0";

		private string _version = "0";

		private BoxPropertyDropdown _statusDropdown;

		[DataMember(IsRequired = false)]
		public string BoxName
		{
			get
			{
				return this._boxName;
			}
			set
			{
				this._boxName = value;
			}
		}

		public LongId? MasterId
		{
			get
			{
				return this._masterId;
			}
			set
			{
				this._masterId = value;
			}
		}

		public LongId? FolderId
		{
			get
			{
				return this._folderId;
			}
			set
			{
				this._folderId = value;
			}
		}

		public string Path
		{
			get
			{
				return this._path;
			}
			set
			{
				this._path = value;
			}
		}

		public string Version
		{
			get
			{
				return this._version;
			}
			set
			{
				this._version = value;
			}
		}

		public bool StatusCodeRequired
		{
			get
			{
				return this._statusCodeRequired;
			}
			set
			{
				this._statusCodeRequired = value;
			}
		}

		public LongId? SelectedStatusId
		{
			get
			{
				return this._selectedStatusId;
			}
			set
			{
				this._selectedStatusId = value;
			}
		}

		public BoxPropertyDropdown StatusDropdown
		{
			get
			{
				return this._statusDropdown;
			}
			set
			{
				this._statusDropdown = value;
			}
		}

		public static PluginWeb_BoxData From(PropertyDraft boxFile)
		{
			PluginWeb_BoxData pluginWeb_BoxData = new PluginWeb_BoxData();
			pluginWeb_BoxData.BoxName = boxFile.GetLabel() ?? string.Empty;
			// Deadline supplies the folder id, and a null Deadline becomes -1. Path is "0" only
			// when Deadline is exactly -1; for a null Deadline the lifted comparison is false, so
			// Path still comes from GetUnit.
			pluginWeb_BoxData.FolderId = new LongId?(boxFile.Deadline ?? (LongId)(-1L));
			string path;
			if ((long?)boxFile.Deadline == -1L)
			{
				path = "0";
			}
			else
			{
				path = boxFile.GetUnit();
			}
			pluginWeb_BoxData.Path = path;
			pluginWeb_BoxData.MasterId = boxFile.GetVersion();
			pluginWeb_BoxData.Version = boxFile.GetNote();
			pluginWeb_BoxData.SelectedStatusId = boxFile.GetMaxValue();
			pluginWeb_BoxData.StatusCodeRequired = boxFile.GetIsRequired();
			pluginWeb_BoxData.StatusDropdown = boxFile.GetSecondaryDropdown();
			return pluginWeb_BoxData;
		}

		public static PluginWeb_BoxData From(ProjectRecord boxFile, IPluginContext boxData)
		{
			// Picks the first plugin entry whose context is -988. That entry's context then
			// selects the first matching tag on the record, which supplies the status key and the
			// dropdown.
			IProjectEntry selectedEntry = boxData?.GetEntries()?.FirstOrDefault((IProjectEntry s) => (long?)s?.GetContext() == -988L);
			IRecordStamp codeFix = boxFile?.GetTagsOrEmpty()?.FirstOrDefault((IRecordStamp cf) => (long?)cf?.GetContext() == (long?)selectedEntry?.GetContext());
			PluginWeb_BoxData pluginWeb_BoxData = new PluginWeb_BoxData();
			pluginWeb_BoxData.BoxName = boxFile?.Name ?? string.Empty;
			// A null record gives FolderId -1, but Path becomes null because the "0" branch
			// requires a non-null record.
			pluginWeb_BoxData.FolderId = new LongId?((LongId)(boxFile?.GetSizeBytes() ?? (-1L)));
			string path;
			if (boxFile != null && boxFile.GetSizeBytes() == -1L)
			{
				path = "0";
			}
			else
			{
				path = boxFile?.GetDescription();
			}
			pluginWeb_BoxData.Path = path;
			pluginWeb_BoxData.MasterId = boxFile?.GetVersion();
			pluginWeb_BoxData.Version = boxFile?.GetFolder();
			LongId statusId;
			// SelectedStatusId is null when no tag matched, the key is missing, or the key does
			// not parse as a LongId.
			LongId? selectedStatusId = (LongId.TryParse(codeFix?.OwnerValue()?.Key, out statusId) ? new LongId?(statusId) : ((LongId?)null));
			pluginWeb_BoxData.SelectedStatusId = selectedStatusId;
			pluginWeb_BoxData.StatusCodeRequired = boxData?.HasItems() ?? false;
			pluginWeb_BoxData.StatusDropdown = PluginWeb_Property.From(selectedEntry, codeFix).DropdownValue;
			return pluginWeb_BoxData;
		}
	}
}
