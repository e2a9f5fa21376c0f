/*
 * Holds one metadata column: a numeric ID, name, field metadata, optional list choices and display
 * width. The ID is what UploadRequestExtensions compares to sort drawing and model columns into
 * groups. The setters perform no checks.
 */
using System.Collections.Generic;

internal sealed class ColumnDescriptor
{
	/// <summary>
	/// Two descriptors are treated as the same column when their IDs are equal. Names and other
	/// fields are not compared.
	/// </summary>
	private long id;

	private string name;

	private FieldMetadata metadataType;

	private List<KeyValueItem> listOptions;

	private int columnWidth;

	public long ID
	{
		get
		{
			return this.id;
		}
		set
		{
			this.id = value;
		}
	}

	public string Name
	{
		get
		{
			return this.name;
		}
		set
		{
			this.name = value;
		}
	}

	public FieldMetadata MetadataType
	{
		get
		{
			return this.metadataType;
		}
		set
		{
			this.metadataType = value;
		}
	}

	public List<KeyValueItem> ListOptions
	{
		get
		{
			return this.listOptions;
		}
		set
		{
			this.listOptions = value;
		}
	}

	public int ColumnWidth
	{
		get
		{
			return this.columnWidth;
		}
		set
		{
			this.columnWidth = value;
		}
	}
}
