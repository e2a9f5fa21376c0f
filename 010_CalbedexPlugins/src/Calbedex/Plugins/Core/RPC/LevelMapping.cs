using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// Could work with Elevation or levels or external id
    /// </summary>
    public class LevelMapping
    {
        /// <summary>
        /// List of view levels 
        /// </summary>
        public List<ViewLevel> Levels
        {
            get { return _levels; }
            set { _levels = value; }
        }
        private List<ViewLevel> _levels;

        /// <summary>
        /// If the level you want cannot be found in "Levels" this mapping can be used in the cloud
        /// </summary>
        public List<ResponseLevelsElevationMapping> ElevationMappings
        {
            get { return _elevationMappings; }
            set { _elevationMappings = value; }
        }
        private List<ResponseLevelsElevationMapping> _elevationMappings;

    }

    public class ResponseLevelsElevationMapping
    {
        /// <summary>
        /// Elevation
        /// </summary>
        public double Elevation
        {
            get { return _elevation; }
            set { _elevation = value; }
        }
        private double _elevation;

        /// <summary>
        /// ExternalID
        /// </summary>
        public string ExternalID
        {
            get { return _externalID; }
            set { _externalID = value; }
        }
        private string _externalID;
    }
}
