internal sealed class ValidatorRules : ValidatorBase2<IfcFileEntry>
{
} // ValidatorRules
