namespace Calbedex.Plugins.Core.RPC
{
  ///<summary>comment_locationModelColoring </summary>
  public class BoxCommentLocationModelColoring
  {
    ///<summary>ifcauthoringtool.actualvalue</summary>
    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public string AuthoringToolID { get; set; } = null;

    ///<summary>globalid_localid.actualvalue</summary>
    public string IfcGuid { get; set; } = null;

    ///<summary>color.actualvalue</summary>
    public string Color { get; set; }
  }
}
