/*
 * A "Text" model node that takes only LabeledSetting children with distinct labels, and writes XML
 * with those children only when it has at least one.
 */
using System;
using System.Linq;
using System.Xml.Linq;

internal sealed class ReferenceItemElement : ModelNode {
    public override string GetElementName() => "Text";

    public sealed override void AddChild(ModelNode node) {
        var filter = new ReferenceItemElement.ReferenceFilter();
        var setting = node as LabeledSetting;
        // Any node that is not a LabeledSetting is refused with InvalidCastException.
        if (setting == null) {
            throw new InvalidCastException(string.Format("Unable to cast object of type '{0}' to type '{1}'.", "bim_properties", typeof(LabeledSetting), node.GetType().Name));
        }
        filter.Reference = setting;
        // The filter keeps the candidate so MatchesKey can compare its label with each existing
        // child; an equal label throws ArgumentException.
        if (System.Linq.Enumerable.Any<LabeledSetting>(System.Linq.Enumerable.Cast<LabeledSetting>(GetChildren()), new Func<LabeledSetting, bool>(filter.MatchesKey))) {
            throw new ArgumentException("Cannot add two bim_properties.");
        }
        base.AddChild(filter.Reference);
    }
    /// <summary>
    /// Returns null when there are no children; otherwise the base element gets each child's
    /// XElement in order, and the Cast relies on AddChild admitting only LabeledSetting.
    /// </summary>
    public override System.Xml.Linq.XElement ToXElement() {
        if (!System.Linq.Enumerable.Any<ModelNode>(GetChildren())) {
            return null;
        }
        var element = base.ToXElement();
        foreach (var child in System.Linq.Enumerable.Cast<LabeledSetting>(GetChildren())) {
            element.Add(child.ToXElement());
        }
        return element;
    }

    private sealed class ReferenceFilter {
        public LabeledSetting Reference;

        internal bool MatchesKey(LabeledSetting setting) => setting.GetLabel() == this.Reference.GetLabel();
    }
}
