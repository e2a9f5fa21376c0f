/*
 * Carries one project's settings as a mutable record; every property passes straight through to
 * its field, with no validation and no derived values.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.RPC;

namespace PluginCore.JALVERA
{
    public class PluginProjectSetting
    {
        #region Private Variables

        private string mProjectName;
        /// <summary>
        /// The nullable IDs start as null, so an ID that was never set can be told apart from an ID
        /// of zero.
        /// </summary>
        private int? mProjectID;
        private int? mSiteRightID;
        private int? mSiteID;
        /// <summary>
        /// Both lists start null and nothing here creates them, so a caller must assign a list
        /// before adding to it; the getters return the stored list itself.
        /// </summary>
        private List<CADModulesEnum> mCADRights;
        private List<ApplicationTypeEnum> mAppType;
        private bool mIsFavorited;
        private string mPhotoURL;
        private bool mIsBlocked;

        #endregion
        
        #region Public Proeprties
        
        public string ProjectName { get => mProjectName; set => mProjectName = value; }
        public int? ProjectID { get => mProjectID; set => mProjectID = value; }
        public int? SiteRightID { get => mSiteRightID; set => mSiteRightID = value; }
        public int? SiteID { get => mSiteID; set => mSiteID = value; }
        public List<CADModulesEnum> CADRights { get => mCADRights; set => mCADRights = value; }
        public List<ApplicationTypeEnum> ApplicationType { get => mAppType; set => mAppType = value; }
        public bool IsFavorited { get => mIsFavorited; set => mIsFavorited = value; }
        public string PhotoURL { get => mPhotoURL; set => mPhotoURL = value; }
        public bool IsBlocked { get => mIsBlocked; set => mIsBlocked = value; }

        #endregion
    }
}
