using FluentValidation;

internal sealed class BuildingModelValidator : EntityValidator2<
    Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_BuildingModel>
{
    public BuildingModelValidator()
    {
        var parameterExpression2 = System.Linq.Expressions.Expression.Parameter(typeof(
            Calbedex.Plugins.Core.Upload.RPC.Models.
            PluginWeb_BuildingModel), ResourceStrings.LookupString(-337342396));
        DefaultValidatorOptions
            .WithMessage(
                DefaultValidatorExtensions
                    .NotNull(
                        (IRuleBuilder<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_BuildingModel,
                                Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_BuildingModel>)
                        base.RuleFor(
                            System.Linq.Expressions.Expression.Lambda<
                                System.
                                    Func<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_BuildingModel,
                                        Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_BuildingModel>>((
                                    System.Linq.Expressions.Expression)parameterExpression2,
                                new System.Linq.Expressions.
                                    ParameterExpression[] { parameterExpression2 }))),
                MessageCatalog.FromItems(new MessageCatalog.IMessage[] { MessageCatalog.Error,
                        MessageCatalog.Warning })
                    .ToPlainText());
        var parameterExpression3 = System.Linq.Expressions.Expression.Parameter(typeof(
            Calbedex.Plugins.Core.Upload.RPC.Models.
            PluginWeb_BuildingModel), ResourceStrings.LookupString(-337342396));
        DefaultValidatorOptions
            .WithMessage(
                DefaultValidatorExtensions
                    .GreaterThanOrEqualTo<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_BuildingModel, LongId>(
                        (IRuleBuilder<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_BuildingModel,
                            LongId>)
                        DefaultValidatorExtensions
                            .NotNull(
                                (IRuleBuilder<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_BuildingModel,
                                        LongId>)
                                base.RuleFor<LongId>(
                                    System.Linq.Expressions.Expression.Lambda<
                                        System.
                                            Func<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_BuildingModel,
                                                LongId>>((
                                            System.Linq.Expressions.Expression)System.Linq.Expressions.Expression
                                            .Property(
                                            parameterExpression3,
                                            typeof(
                                                    Calbedex.Plugins.Core.Upload.RPC.Models.
                                                    PluginWeb_BuildingModel).GetMethod(
                                                    "get_Id",
                                                    new System.Type[0])),
                                        (System.Linq.Expressions.ParameterExpression[])new System.Linq.Expressions.
                                            ParameterExpression[] { parameterExpression3 }))), (LongId)0L),
                MessageCatalog.FromItems(new MessageCatalog.IMessage[] { MessageCatalog.Error,
                        MessageCatalog.Warning })
                    .ToPlainText());
        var parameterExpression4 = System.Linq.Expressions.Expression.Parameter(typeof(
            Calbedex.Plugins.Core.Upload.RPC.Models.
            PluginWeb_BuildingModel), ResourceStrings.LookupString(-337342396));
        DefaultValidatorOptions
            .WithMessage(
                DefaultValidatorExtensions
                    .NotEmpty(
                        (IRuleBuilder<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_BuildingModel,
                            string>)
                        DefaultValidatorExtensions
                            .NotNull(
                                (IRuleBuilder<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_BuildingModel,
                                    string>)
                                base.RuleFor<string>(
                                    System.Linq.Expressions.Expression.Lambda<
                                        System.
                                            Func<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_BuildingModel,
                                                string>>((
                                            System.Linq.Expressions.Expression)System.Linq.Expressions.Expression
                                            .Property(
                                            parameterExpression4,
                                            typeof(
                                                    Calbedex.Plugins.Core.Upload.RPC.Models.
                                                    PluginWeb_BuildingModel).GetMethod(
                                                    "get_FileName",
                                                    new System.Type[0])),
                                        (System.Linq.Expressions.ParameterExpression[])new System.Linq.Expressions.
                                            ParameterExpression[] { parameterExpression4 })))),
                MessageCatalog.FromItems(new MessageCatalog.IMessage[] { MessageCatalog.Error,
                        MessageCatalog.Warning })
                    .ToPlainText());
    }
}
