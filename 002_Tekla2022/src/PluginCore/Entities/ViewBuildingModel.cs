using System;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
	/// <summary>
	/// Data model for building model
	/// </summary>
	public class ViewBuildingModel
	{
		/// <summary>
		/// Gets or sets the ID of the building model
		/// </summary>
		public int ID {get;set;}
		
		/// <summary>
		/// Gets or sets the ID of the building
		/// </summary>
		public int BuildingID {get;set;}
		
		/// <summary>
		/// Gets or sets the building model name
		/// </summary>
		public string Name {get;set;}
		
		/// <summary>
		/// Gets or sets the client ExternalId
		/// </summary>
		public string ExternalID {get;set;}
		
		/// <summary>
		/// True if the building model is a surroundings model
		/// </summary>
		public bool Surroundings {get;set;}
		
		/// <summary>
		/// Gets or sets the file name
		/// </summary>
		[DataMember(IsRequired=false)]
		public string FileName {get;set;}
		
		///<summary>Gets or sets the date at which the model were uploaded to Calbedex</summary>
        [DataMember(IsRequired=false)]
		public DateTime? UploadedDate{ get; set; }
		
		/// <summary>
		/// Gets or sets the main upload
		/// </summary>
		public ViewFragment MainUpload{get;set;}
		
		/// <summary>
		/// Gets or sets the file type
		/// </summary>
		[DataMember(IsRequired=false)]
		public FileTypeEnum FileType{get;set;}
	}
}
