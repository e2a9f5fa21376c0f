internal sealed class ScaleProvider : ScaledNode
{
    public double GetScale()
    {
        return GetScaleFactor();
    }
}
