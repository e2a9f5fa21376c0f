namespace Calbedex.Plugins.Core.RPC
{
  ///<summary>comment_locationModelComponent </summary>
  public class BoxCommentLocationModelComponent
  {
    ///<summary>ifcauthoringtool.uid</summary>
    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public string AuthoringToolID { get; set; } = null;

    ///<summary>globalid_localid.actualvalue</summary>
    public string IfcGuid { get; set; } = null;

    ///<summary>id.actualvalue</summary>
    public string UniqueID { get; set; } = null;
  }
}
