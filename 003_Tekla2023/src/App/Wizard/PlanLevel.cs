using System.Collections.Generic;

namespace App.Wizard
{
    /// <summary>
    /// A row of the level mapping page: a level of the Tekla plan views (its key, name and elevation), the Calbedex
    /// levels it may be mapped to, the chosen one (index into the list; the last entry stands for a new level) and the
    /// name of a new level.
    /// </summary>
    public sealed class PlanLevel : NamedItemBase
    {
        private int calbedexLevelIndex;
        private string newLevelText;

        public string LevelKey { get; set; }

        public double Elevation { get; set; }

        public string TeklaLevelName { get; set; }

        /// <summary>The name of the chosen Calbedex level.</summary>
        public string CalbedexLevelText { get; set; }

        public List<CalbedexLevel> CalbedexLevelList { get; set; }

        public int CalbedexLevelIndex
        {
            get => calbedexLevelIndex;
            set => SetProperty(ref calbedexLevelIndex, value);
        }

        public string NewLevelText
        {
            get => newLevelText;
            set => SetProperty(ref newLevelText, value);
        }
    }
}
