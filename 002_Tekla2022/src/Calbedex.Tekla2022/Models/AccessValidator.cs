internal sealed class AccessValidator : ValidatorBase2<IVisibilityFlags>
{
}
