using System.Runtime.Serialization;
namespace Calbedex.Plugins.Core.RPC
{
	/// <summary>
	/// Data model for building level
	/// </summary>
	public class LevelInfo
	{
		/// <summary>
		/// Gets or sets external ID
		/// </summary>
		public string ExternalID {get;set;}
		
		/// <summary>
		/// Gets or sets name of the level
		/// </summary>
		public string Name {get;set;}
		
		/// <summary>
		/// Gets or sets the elevation from zero
		/// </summary>
		public double Elevation {get;set;}
		
		/// <summary>
		/// True if the level has a 3D modeling associated to it
		/// </summary>
		public bool Has3D {get;set;}
		
		/// <summary>
		/// Gets or sets the drawing to be opened when level is opened for the first time
		/// </summary>
		[DataMember(IsRequired = false)]
		public string DefaultDrawingExternalID {get;set;}
		
		/// <summary>
		/// Gets or sets level user type which is used for floor sorting in the client model viewer
		/// </summary>
		[DataMember(IsRequired = false)]
		public LevelUserTypeEnum UserType {get;set;}
	}
}
