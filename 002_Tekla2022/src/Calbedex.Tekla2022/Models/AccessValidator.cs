/// <summary>
/// Validator for IVisibilityFlags that adds nothing to its EntityValidator2 base.
/// </summary>
internal sealed class AccessValidator : EntityValidator2<IVisibilityFlags>
{
}
