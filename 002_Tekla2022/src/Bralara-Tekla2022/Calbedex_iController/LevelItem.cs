using System.Collections.Generic;

namespace Wizard
{
    /// <summary>
    /// A row of the level mapping page (LevelMappingDialog): a Tekla plan level (the elevation of the plan views at one
    /// height, under the id that the level mapping keys it by) and the Calbedex level that it is mapped to, chosen from
    /// the building's levels (CalbedexLevelIndex into CalbedexLevelList), or the name of a new level (NewLevelText).
    /// </summary>
    public sealed class LevelItem : ViewModelBase
    {
        private int calbedexLevelIndex;

        private string calbedexLevelText;

        private string newLevelText;

        public string Id { get; set; }

        public double Elevation { get; set; }

        public string TeklaLevelName { get; set; }

        public List<CalbedexLevel> CalbedexLevelList { get; set; }

        public int CalbedexLevelIndex
        {
            get => calbedexLevelIndex;
            set => SetProperty(ref calbedexLevelIndex, value);
        }

        public string CalbedexLevelText
        {
            get => calbedexLevelText;
            set => SetProperty(ref calbedexLevelText, value);
        }

        public string NewLevelText
        {
            get => newLevelText;
            set => SetProperty(ref newLevelText, value);
        }
    }
}
