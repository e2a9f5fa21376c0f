/*
 * Holds upload layout options: the file record, marked required for data-contract serialization,
 * and flags for surroundings only, gridlines and rooms, each kept in a plain backing field.
 */
using System.Runtime.Serialization;

internal sealed class LayoutOptions2
{
	private UploadFileRecord Data_Request;
	private bool InternalPatch;
	private bool InternalGridlines;
	private bool InternalRooms;

	[DataMember(IsRequired = true)]
	public UploadFileRecord File
	{
		get => Data_Request;
		set => Data_Request = value;
	}

	public bool OnlySurroundings
	{
		get => InternalPatch;
		set => InternalPatch = value;
	}

	public bool EnableGridlines
	{
		get => InternalGridlines;
		set => InternalGridlines = value;
	}

	public bool EnableRooms
	{
		get => InternalRooms;
		set => InternalRooms = value;
	}
}
