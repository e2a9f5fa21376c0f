using System;

public sealed partial class ScoreCalculator
{
    /// <summary>
    /// The share of range that the export has done: revisions weigh 38 and model files 9, as in the base score
    /// (the same for every stage between Design and FabricationAssembly).
    /// </summary>
    private int ApplyFactor(ItemKind exportMode, int range)
    {
        if (this._baseScore <= 0)
        {
            return 0;
        }
        double done = 38d * this._primaryCount + 9d * this._secondaryCount;
        return (int)(range * Math.Min(1d, done / this._baseScore));
    }
}
