/*
 * Runs rule sets ian and iao only when their conditions hold. CascadeMode.Stop ends validation
 * after the first failing rule.
 */
using FluentValidation;

internal sealed partial class TaskValidator : BaseValidator<TaskItem>
{
    public TaskValidator()
    {
        ClassLevelCascadeMode = CascadeMode.Stop;

        When(s => s.tfz?.tij != null, ian);

        When(s => !ValueChecks.hid(s.tga), iao);
    }
}
