namespace Calbedex.Plugins.Core.Client.Bim.Models
{
  /// <summary>
  /// Describes the different storey classifications of a level
  /// </summary>
  public enum LevelUserType
  {
    Invalid,

    /// <summary>
    /// The internal storey classification could not be mapped to a Calbedex storey type
    /// </summary>
    Unknown,

    /// <summary>
    /// A standard floor inbetween the parterre level and the top most floor
    /// </summary>
    Normal,

    /// <summary>
    /// Placeholder for inserted storeys
    /// </summary>
    InsertedStorey,

    /// <summary>
    /// The highest located floor of a building
    /// </summary>
    TopStorey,

    /// <summary>
    /// Placeholder for mezzanin type storeys.
    /// Not in use in the current version.
    /// </summary>
    Mezzanin,

    /// <summary>
    /// Placeholder for crawl space type storeys.
    /// Not in use in the current version.
    /// </summary>
    CrawlSpace,

    /// <summary>
    /// The ground floor level of a building
    /// </summary>
    Parterre
  }
}
