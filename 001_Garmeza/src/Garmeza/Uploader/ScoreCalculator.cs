public sealed partial class ScoreCalculator
{
    private readonly int _baseScore;
    private int _primaryCount;
    private int _secondaryCount;

    public ScoreCalculator(int royaltyPerRevision, int royaltyPerModelFile)
    {
        // Weights revisions by 38 and model files by 9, so 2 and 3 give 38*2 + 9*3 = 103.
        this._baseScore = 38 * royaltyPerRevision + 9 * royaltyPerModelFile;
    }

    /// <summary>
    /// Returns a fixed score for most kinds; the five design-to-fabrication kinds share 10 plus
    /// ApplyFactor with 75, and unlisted kinds score 0 like Advance.
    /// </summary>
    public int ScoreFor(ItemKind exportMode)
    {
        switch (exportMode)
        {
            case ItemKind.Advance:
                return 0;//0
            case ItemKind.Concept:
                return 5;//1
            case ItemKind.Design:
            case ItemKind.Engineering:
            case ItemKind.FabricationPart:
            case ItemKind.FabricationPartOnEnvelope:
            case ItemKind.FabricationAssembly:
                return 10 + this.ApplyFactor(exportMode, 75);
            case ItemKind.Analytical:
                return 85;
            case ItemKind.Erection:
                return 90;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Increments with no overflow check.
    /// </summary>
    public void IncrementPrimary()
    {
        this._primaryCount++;
    }

    public void IncrementSecondary()
    {
        this._secondaryCount++;
    }
}
