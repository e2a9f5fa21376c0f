/*
 * Validates an XElement: it must have attributes (error -3) and the attribute lookup must return
 * non-null (-4); checking stops at the first failure.
 */
using System.Xml.Linq;
using FluentValidation;

internal sealed class XElementValidator : EntityValidator2<XElement>
{
    public XElementValidator()
    {
        base.ClassLevelCascadeMode = CascadeMode.Stop;
        RuleFor((XElement element) => element.HasAttributes).Equal(true).WithErrorCode("-3");
        RuleFor((XElement model) => model.Attribute((XName)"")).NotNull().WithErrorCode("-4");
    }
}
