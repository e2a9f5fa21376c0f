using System.Runtime.Serialization;
namespace Calbedex.Plugins.Core.RPC
{
	/// <summary>
	/// Data model for future fragment entity
	/// </summary>
	public class FragmentInfo
	{
		/// <summary>
		/// Gets or sets the file ID
		/// </summary>
		public string FileID{ get; set; }
		
		/// <summary>
		/// Gets or sets the file data
		/// </summary>
		public byte[] FileData{ get; set; }
		
		/// <summary>
		/// Gets or sets the geometry selection
		/// </summary>
		public string GeometrySelection{ get; set; }
		
		/// <summary>
		/// Gets or sets the bounding volume
		/// </summary>
		public string BoundingVolume{ get; set; }
		
		/// <summary>
		/// Gets or sets the number of rooms in the fragment
		/// </summary>
		public int RoomCount{ get; set; }
		
		/// <summary>
		/// Gets or sets the number of polygons in the fragment - polygons in GUI
		/// </summary>
		public int PolygonCount{ get; set; }
		
		/// <summary>
		/// Returns true if this is the file to be displayed in the model viewer
		/// </summary>
		public bool IsMainFile{ get; set; }
		
		/// <summary>
		/// Number of polygons in the full building model
		/// </summary>
		[DataMember(IsRequired = false)]
		public int GrossPolygonCount{ get; set; }
		
		/// <summary>
		/// Payload GUID which is used to group the fragments into work items.
		/// </summary>
		[DataMember(IsRequired = false)]
		public string PayloadGuid{ get; set; }
		
		/// <summary>
		/// 2D Drawing. If defined, GeometrySelection and BoundingVolume are not defined but added to the drawing
		/// </summary>
		[DataMember(IsRequired = false)]
		public DrawingInfo Drawing{ get; set; }
	}
}
