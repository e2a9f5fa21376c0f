namespace Calbedex.Plugins.Core.RPC
{
	/// <summary>
	/// Drawing infromation for building models
	/// </summary>
	public class UploadResultDrawingInfo
	{
		/// <summary>
		/// Gets or sets the ExternalID of the drawing
		/// </summary>
		public string ExternalID {get;set;}
		
		/// <summary>
		/// Gets or sets the ID of the drawing
		/// </summary>
		public int ID {get;set;}
	}
}
