/*
 * Checks that an XML element has attributes, including one looked-up attribute.
 */
using System.Xml.Linq;
using FluentValidation;

internal sealed class XmlAttributeValidator : EntityValidator2<XElement>
{
    public XmlAttributeValidator()
    {
        // With Stop, an element without attributes fails only the first rule and the attribute
        // rule is not run.
        ClassLevelCascadeMode = CascadeMode.Stop;

        RuleFor(xml => xml.HasAttributes).Equal(true).WithErrorCode(ResourceStrings.LookupString(-337341038));

        string attributeName = ResourceStrings.LookupString(-337337813);
        RuleFor(xml => xml.Attribute(attributeName)).NotNull().WithErrorCode(ResourceStrings.LookupString(-337340938));
    }
}
