/*
 * Validates an AllocationBuilder with two conditional rule groups: one runs when its Allocation
 * exists and has a non-null tfe, the other when its Allocations collection has items. The
 * condition delegates are built once and kept in static fields of a nested cache, so later
 * validator instances reuse them.
 */
using System;
using FluentValidation;
using FluentValidation.Validators;

internal sealed partial class PolymorphicItemValidator2 : EntityValidator2<AllocationBuilder>
{
    [Serializable]
    private sealed class DelegateCache
    {
        public static readonly DelegateCache Instance = new DelegateCache();

        /// <summary>
        /// These static slots stay null until the first constructor call fills them.
        /// </summary>
        public static Func<AllocationBuilder, bool> HasPayloadCondition;

        public static Action<PolymorphicValidator<AllocationBuilder, AllocationSummary>> AddValidatorHandler;

        public static Func<AllocationBuilder, bool> NotPayloadTypeCondition;

        public static Action<PolymorphicValidator<AllocationBuilder, AllocationSummary>> AddFallbackHandler;

        internal bool HasPayload(AllocationBuilder builder)
        {
            var allocation = builder.Allocation;
            // A missing Allocation counts as having no payload, so the first group is skipped
            // instead of throwing.
            if (allocation == null)
            {
                return false;
            }
            return allocation.tfe != null;
        }

        internal void AddValidator(PolymorphicValidator<AllocationBuilder, AllocationSummary> polymorphicValidator)
        {
            // Each call registers a new CacheEntry as the validator for AllocationSummary items.
            polymorphicValidator.Add<AllocationSummary>(new CacheEntry());
        }

        internal bool IsNotPayloadType(AllocationBuilder builder)
        {
            return !EnumUtils.IsEmptyOrNull<AllocationSummary>(builder.Allocations);
        }

        internal void AddFallbackValidator(PolymorphicValidator<AllocationBuilder, AllocationSummary> polymorphicValidator)
        {
            polymorphicValidator.Add<AllocationSummary>(new CacheEntry());
        }
    }

    public PolymorphicItemValidator2()
    {
        // Once a rule fails, the remaining rules of this validator are not run.
        ClassLevelCascadeMode = CascadeMode.Stop;
        Func<AllocationBuilder, bool> func = DelegateCache.HasPayloadCondition;
        if (func == null)
        {
            func = DelegateCache.HasPayloadCondition = DelegateCache.Instance.HasPayload;
        }
        When(func, qnx);
        Func<AllocationBuilder, bool> notPayloadType = DelegateCache.NotPayloadTypeCondition;
        if (notPayloadType == null)
        {
            // This is the same check as IsNotPayloadType. It is true only when Allocations is
            // neither null nor empty.
            notPayloadType = DelegateCache.NotPayloadTypeCondition = (AllocationBuilder builder) =>
                !EnumUtils.IsEmptyOrNull<AllocationSummary>(builder.Allocations);
        }
        When(notPayloadType, qny);
    }
}
