/*
 * Project info record holding an id, a name, a root property type, key-value properties, asset
 * types and a count. The interface members forward to these fields: GetProjectId converts the long
 * id, GetFiles returns the asset types, GetRoot returns the property type and GetProperties
 * returns the property list. FileUploadConverter passes such project lists to the property
 * conversion.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;

internal sealed class UploadFileRecord2 : IProjectInfo, IProjectIdProvider
{
	private long id;

	private string _name;

	private PropertyType _controlCategory;

	private List<KeyValueStringString> _basicObjectProperties;

	private List<ResourceKind> _supportedAssetTypes;

	private int _boxItemsCount;

	public long GetId()
	{
		return id;
	}

	public void SetId(long id)
	{
		this.id = id;
	}

	public string Name
	{
		get
		{
			return _name;
		}
		set
		{
			_name = value;
		}
	}

	public PropertyType GetBuildingModel()
	{
		return _controlCategory;
	}

	public void SetBuildingModel(PropertyType _controlCategory)
	{
		this._controlCategory = _controlCategory;
	}

	public List<KeyValueStringString> GetProperties2()
	{
		return _basicObjectProperties;
	}

	public void SetProperties(List<KeyValueStringString> _basicObjectProperties)
	{
		this._basicObjectProperties = _basicObjectProperties;
	}

	public List<ResourceKind> GetAssetTypes()
	{
		return _supportedAssetTypes;
	}

	public void SetAssetTypes(List<ResourceKind> _supportedAssetTypes)
	{
		this._supportedAssetTypes = _supportedAssetTypes;
	}

	/// <summary>
	/// Returns the count field, with no link to the asset list.
	/// </summary>
	public int GetSheetNumber()
	{
		return _boxItemsCount;
	}

	public void SetSheetNumber(int _boxItemsCount)
	{
		this._boxItemsCount = _boxItemsCount;
	}

	public string GetName()
	{
		return Name;
	}

	/// <summary>
	/// Explicitly converts the stored long into a LongId.
	/// </summary>
	public LongId GetProjectId()
	{
		return (LongId)GetId();
	}

	public List<ResourceKind> GetFiles()
	{
		return GetAssetTypes();
	}

	public PropertyType GetRoot()
	{
		return GetBuildingModel();
	}

	/// <summary>
	/// Always returns true, whatever the field values are.
	/// </summary>
	public bool __ncb186abde2b4b957b668307d()
	{
		return true;
	}

	public List<KeyValueStringString> GetProperties()
	{
		return GetProperties2();
	}
}
