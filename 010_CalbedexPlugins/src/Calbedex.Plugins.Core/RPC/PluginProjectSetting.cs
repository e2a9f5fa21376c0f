/*
 * Holds one project's settings for a plugin user: its name, nullable identifiers, lists of CAD
 * module rights and application types, display and blocking flags, a photo URL, and access levels.
 * Every member is a plain property over a private field with no validation, and the lists may be
 * null. The last four members carry DataMember(IsRequired = false), so serialized data may omit
 * them, and they then keep their defaults: false, or the enum's default value.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
  public class PluginProjectSetting
  {
    string _projectName;
    td? _projectID;
    int? _siteRightsID;
    int? _siteID;
    List<CADModulesEnum> _cadRights;
    List<ApplicationTypeEnum> _applicationType;
    bool _isFavorited;
    string _photoURL;
    bool _isBlocked;
    bool _mfaRequired;
    FieldLevelEnum _fieldLevel;
    BoxLevelEnum _boxLevel;
    bool _hasFolderAccess;

    public string ProjectName { get => _projectName; set => _projectName = value; }
    public td? ProjectID { get => _projectID; set => _projectID = value; }
    /// <summary>
    /// SiteRightID reads and writes _siteRightsID; the two names differ, but they hold the same
    /// value.
    /// </summary>
    public int? SiteRightID { get => _siteRightsID; set => _siteRightsID = value; }
    public int? SiteID { get => _siteID; set => _siteID = value; }
    public List<CADModulesEnum> CADRights { get => _cadRights; set => _cadRights = value; }
    public List<ApplicationTypeEnum> ApplicationType { get => _applicationType; set => _applicationType = value; }
    public bool IsFavorited { get => _isFavorited; set => _isFavorited = value; }
    public string PhotoURL { get => _photoURL; set => _photoURL = value; }
    public bool IsBlocked { get => _isBlocked; set => _isBlocked = value; }
    [DataMember(IsRequired =false)]
    public bool MFARequired { get => _mfaRequired; set => _mfaRequired = value; }
    [DataMember(IsRequired = false)]
    public FieldLevelEnum FieldLevel { get => _fieldLevel; set => _fieldLevel = value; }
    [DataMember(IsRequired = false)]
    public BoxLevelEnum BoxLevel { get => _boxLevel; set => _boxLevel = value; }
    [DataMember(IsRequired = false)]
    public bool HasFolderAccess { get => _hasFolderAccess; set => _hasFolderAccess = value; }
  }
}
