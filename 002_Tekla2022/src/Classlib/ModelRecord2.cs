/*
 * Data record for a selection in the workspace. Most members are get/set pairs over a single
 * field, and the accessor names do not match the field names. Only two members derive values:
 * GetSelections returns a copy of the layer list, and GetSelectionName returns the guid.
 * FileUploadConverter builds box data from this type, and may take the upload file name from
 * GetSelectionName.
 */
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Client.Shared.Models;

public sealed class ModelRecord2 : IProjectSelectionState
{
	private string name;

	private string _fileGuid;

	private string _filePath;

	private LongId? _drawingId;

	private LongId? _filesKeyValueOrRevisionID;

	private LongId? _assignedFilesKeyValueOrRevisionID;

	private string _relativePath;

	private bool _isRevit365Model;

	private string _folder;

	private List<IUserProfile> _boundingBoxes;

	private bool _inAssignedPdf;

	private List<KeyValueRpc_IdString> _syncStatuses;

	private LongId? __fileVersionID;

	private string _shortName;

	private BoxPropertyDropdown _drawingType;

	private BoxPropertyDropdown _disciplines;

	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}

	public string GetGuid()
	{
		return _fileGuid;
	}

	public void SetGuid(string _fileGuid)
	{
		this._fileGuid = _fileGuid;
	}

	public string Reference
	{
		get
		{
			return _filePath;
		}
		set
		{
			_filePath = value;
		}
	}

	public LongId? GetSelectedProjectId()
	{
		return _drawingId;
	}

	public void SetSelectedProjectId(LongId? _drawingId)
	{
		this._drawingId = _drawingId;
	}

	public LongId? GetSourceId()
	{
		return _filesKeyValueOrRevisionID;
	}

	public void SetSourceId(LongId? _filesKeyValueOrRevisionID)
	{
		this._filesKeyValueOrRevisionID = _filesKeyValueOrRevisionID;
	}

	public LongId? TargetId
	{
		get
		{
			return _assignedFilesKeyValueOrRevisionID;
		}
		set
		{
			_assignedFilesKeyValueOrRevisionID = value;
		}
	}

	public string GetTitle()
	{
		return _relativePath;
	}

	public void SetTitle(string _relativePath)
	{
		this._relativePath = _relativePath;
	}

	public bool IsLocked()
	{
		return _isRevit365Model;
	}

	public void SetIsLocked(bool _isRevit365Model)
	{
		this._isRevit365Model = _isRevit365Model;
	}

	public string GetDescription()
	{
		return _folder;
	}

	public void SetDescription(string _folder)
	{
		this._folder = _folder;
	}

	/// <summary>
	/// Returns the stored list itself, which may be null. GetSelections is the variant that never
	/// returns null.
	/// </summary>
	public List<IUserProfile> GetLayers()
	{
		return _boundingBoxes;
	}

	public void SetLayers(List<IUserProfile> _boundingBoxes)
	{
		this._boundingBoxes = _boundingBoxes;
	}

	public bool GetIsVisible()
	{
		return _inAssignedPdf;
	}

	public void SetIsVisible(bool _inAssignedPdf)
	{
		this._inAssignedPdf = _inAssignedPdf;
	}

	public List<KeyValueRpc_IdString> GetKeyValues()
	{
		return _syncStatuses;
	}

	public void SetKeyValues(List<KeyValueRpc_IdString> _syncStatuses)
	{
		this._syncStatuses = _syncStatuses;
	}

	public LongId? GetParentModelId()
	{
		return __fileVersionID;
	}

	public void SetParentModelId(LongId? __fileVersionID)
	{
		this.__fileVersionID = __fileVersionID;
	}

	public string GetNote()
	{
		return _shortName;
	}

	public void SetNote(string _shortName)
	{
		this._shortName = _shortName;
	}

	public BoxPropertyDropdown GetLeftDropdown()
	{
		return _drawingType;
	}

	public void SetLeftDropdown(BoxPropertyDropdown _drawingType)
	{
		this._drawingType = _drawingType;
	}

	public BoxPropertyDropdown GetRightDropdown()
	{
		return _disciplines;
	}

	public void SetRightDropdown(BoxPropertyDropdown _disciplines)
	{
		this._disciplines = _disciplines;
	}

	public List<IUserProfile> GetSelections()
	{
		List<IUserProfile> list = GetLayers();
		// ToList makes a shallow copy, so adding or removing entries does not change the stored
		// list. A null layer list becomes an empty list, so callers always receive a list.
		return ((list != null) ? list.ToList() : null) ?? new List<IUserProfile>();
	}

	public string GetSelectionName()
	{
		// The selection name is the guid, not Name. In FileUploadConverter a non-blank guid
		// therefore replaces the upload file name.
		return GetGuid();
	}
}
