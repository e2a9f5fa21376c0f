/*
 * Groups a list of ViewLevel entries with a list of elevation-to-external-ID pairs. Both lists
 * start null and are stored by reference, and nothing links an entry in one list to an entry in
 * the other.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
    public class LevelMapping
    {
        private List<ViewLevel> levels;
        private List<ResponseLevelsElevationMapping> elevationMappings;

        public List<ViewLevel> Levels
        {
            get
            {
                return this.levels;
            }
            set
            {
                this.levels = value;
            }
        }

        public List<ResponseLevelsElevationMapping> ElevationMappings
        {
            get
            {
                return this.elevationMappings;
            }
            set
            {
                this.elevationMappings = value;
            }
        }
    }
}
