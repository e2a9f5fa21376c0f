using System;
using FluentValidation.Validators;

internal sealed class ValidationRuleSet : EntityValidator2<IfcUploadFile>
{
    private sealed class ValidationRegistrar
    {
        public bool isStrict;
        public IFlagsHolder rule;

        internal void AddBoolRule(PolymorphicValidator<IfcUploadFile, IfcUploadFile> validator)
        {
            validator.Add<IfcUploadFile>(new IfcFileValidator(isStrict));
        }

        internal void AddStringRule(PolymorphicValidator<IfcUploadFile, string> validator)
        {
            validator.Add<string>(new NonBlankFilter(rule.Flags));
        }
    }

    [Serializable]
    private sealed class DefaultHolder
    {
        public static readonly DefaultHolder Instance = new DefaultHolder();
    }
}
