/*
 * Holds the data for one export: a string property dictionary, a primary and a secondary
 * QualifiedName, ResourceMaps options and a list of WebFileRecord entries. Each getter returns the
 * stored reference and each setter replaces it. Fields stay unset until their setter is called.
 */
using System.Collections.Generic;

public sealed class ExportModel
{
	/// <summary>
	/// The caller's dictionary instance is stored as is, so later changes by the caller show
	/// through here.
	/// </summary>
	private Dictionary<string, string> _properties;
	private QualifiedName _primary;
	private QualifiedName _secondary;
	private ResourceMaps _options;

	public List<WebFileRecord> Entries
	{
		get;
		set;
	}

	public Dictionary<string, string> GetProperties()
	{
		return _properties;
	}

	public void SetProperties(Dictionary<string, string> properties)
	{
		_properties = properties;
	}

	public QualifiedName GetPrimary()
	{
		return _primary;
	}

	public void SetPrimary(QualifiedName primary)
	{
		_primary = primary;
	}

	public QualifiedName GetSecondary()
	{
		return _secondary;
	}

	public void SetSecondary(QualifiedName secondary)
	{
		_secondary = secondary;
	}

	public ResourceMaps GetOptions()
	{
		return _options;
	}

	public void SetOptions(ResourceMaps options)
	{
		_options = options;
	}
}
