/*
 * Lists source file formats, numbered from 1, so Revit is 1 and CalbedexBIM is 11.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
  public enum FileType
  {
    Revit = 1,
    DWG,
    Image,
    IFC,
    Paper,
    ArchiCAD,
    Navisworks,
    Tekla,
    PropertyAddon,
    LandXML,
    CalbedexBIM
  }
}
