/*
 * A model node that keeps a name, a label and a finite ratio, checks them in the constructor and
 * writes all three as attributes onto the element the base class builds. The label is set only
 * through the private setter, and only the constructor calls it.
 */
using System;
using Tekla.Structures.Geometry3d;

internal sealed class LabeledSetting : ModelNode
{
    #region プロパティ
    private readonly string name;
    private readonly double ratio;
    private string label;
    #endregion


    #region コンストラクタ
    /// <summary>
    /// The checks run in the order t, p, areaRatio, and any failure throws ArgumentException before
    /// a field is assigned. t becomes the name and p the label.
    /// </summary>
    public LabeledSetting(string t, string p, double areaRatio)
    {
        if(string.IsNullOrWhiteSpace(t)) { throw new ArgumentException(ResourceStrings.LookupString(-337334123)); }
        if(string.IsNullOrWhiteSpace(p)) { throw new ArgumentException(ResourceStrings.LookupString(-337334036)); }

        // Only NaN and the two infinities are rejected, so zero and negative ratios are accepted.
        if (double.IsNaN(areaRatio) || double.IsPositiveInfinity(areaRatio) || double.IsNegativeInfinity(areaRatio))
            throw new ArgumentException(string.Format(ResourceStrings.LookupString(-337334069), ResourceStrings.LookupString(-337331191), areaRatio));

        this.name = t;
        this.SetLabel(p);
        this.ratio = areaRatio;
    }
    #endregion


    #region プロパティメソッド
    public override string GetElementName()
    {
        return ResourceStrings.LookupString(-337331037);
    }
    public string GetLabel()
    {
        return this.label;
    }
    #endregion


    #region privateメソッド
    private void SetLabel(string sortingPriority)
    {
        this.label = sortingPriority;
    }
    #endregion


    #region publicメソッド --------------------
    public override System.Xml.Linq.XElement ToXElement()
    {
        var element = base.ToXElement();
        // 出力
        element.SetAttributeValue(((System.Xml.Linq.XName)ResourceStrings.LookupString(-337370042)), this.name);
        element.SetAttributeValue(((System.Xml.Linq.XName)ResourceStrings.LookupString(-337331104)), this.GetLabel());
        element.SetAttributeValue(((System.Xml.Linq.XName)ResourceStrings.LookupString(-337331191)), this.ratio);

        return element;
    }
    #endregion
}
