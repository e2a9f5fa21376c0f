/*
 * Adds an optional label to FileReference2's XML output: non-blank Label text becomes one extra
 * attribute on the base element, otherwise the element comes back unchanged; GetAssetType returns
 * a fixed looked-up string.
 */
using System.Xml.Linq;

internal sealed class LabeledElementWriter : FileReference2 {
    public string Label;
    public LabeledElementWriter(string assetPath) : base(assetPath) {
    }
    public override XElement ToXmlElement(Vector3D source) {
        XElement element = base.ToXmlElement(source);
        if (!string.IsNullOrWhiteSpace(Label)) {
            element.SetAttributeValue(ResourceStrings.LookupString(-337338175), Label);
        }
        return element;
    }
    public override string GetAssetType() {
        return ResourceStrings.LookupString(-337330379);
    }
}
