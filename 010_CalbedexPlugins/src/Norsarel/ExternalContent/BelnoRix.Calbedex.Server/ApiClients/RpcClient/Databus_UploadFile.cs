/*
 * Holds the metadata sent with one file upload: a file name, several optional identifiers of type
 * td that all start as null, a list of custom key/value properties, a PDF path and a chosen
 * status. The DataMember attributes with IsRequired=false mark those members as optional for
 * data-contract serialization.
 */
using System.Collections.Generic;
namespace Calbedex.Plugins.Core.RPC
{
  /// <summary>
  /// Properties has no initializer, so it stays null until a caller assigns a list.
  /// </summary>
  public class BoxUploadMetaData
  {
    /// <summary>Da_Filename</summary>
    public string Filename { get; set; } = null;

    /// <summary>Da_MasterID</summary>
	  public td? MasterID { get; set; } = null;

    /// <summary>Da_AreaFileID</summary>
	  [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public td? AreaFileID { get; set; } = null;

    /// <summary>Da_FolderID</summary>
    public td? FolderID { get; set; } = null;

    /// <summary>Custom Box Values</summary>
    public List<KeyValueRPC_IDString> Properties { get; set; }

    /// <summary>Selected Status of Item</summary>
	  [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public td? StatusCodeID { get; set; } = null;

    /// <summary>Path to PDF file.</summary>
	  [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public string DbePdfFilePath { get; set; } = null;

    /// <summary>Da_UploadLogID</summary>
	  [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public td? UploadLogID { get; set; } = null;

    /// <summary>DaPackageID</summary>
	  [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public td? SelectedPackageID { get; set; } = null;
  }
}
