internal sealed class ValidatorRules : EntityValidator2<IfcFileEntry>
{
} // ValidatorRules
