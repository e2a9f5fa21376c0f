using FluentValidation;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ItemValidationRules : EntityValidator2<ObjectCopy>
{
    // A level of the model that the building does not have (hidden, and no building level of its name and elevation)
    // is created on upload: its level must take a name and an elevation that no level of the building has.
    public ItemValidationRules(List<DrawingStyle> items)
    {
        ItemFilter filter = new ItemFilter { items = items ?? new List<DrawingStyle>() };
        RuleFor(copy => copy.Path).Must(filter.NameNotInList)
            .When(copy => copy.Path != null && filter.IsExcluded(copy))
            .WithMessage(NameSelectors.Instance.SelectName);
        RuleFor(copy => copy.Path).Must(filter.ValueNotInList)
            .When(copy => copy.Path != null && filter.IsExcludedByAll(copy))
            .WithMessage(NameSelectors.Instance.SelectPath);
    }

    private static bool AnyWithinBound(ObjectCopy item, List<DrawingStyle> styles)
    {
        return styles.Any(style =>
        {
            var scale = style.GetScale();
            if (scale.HasValue)
                return ComparisonReports.IsSameNamedValue(item.Name, item.GetScale(), style.Name, scale.Value);

            return false;
        });
    }

    private static bool AllNamesDiffer(DrawingStyle candidate, List<DrawingStyle> styles)
    {
        return styles.All(style => style.Name != candidate.Name);
    }

    private static bool AllValuesDiffer(DrawingStyle reference, List<DrawingStyle> styles)
    {
        return styles.All(style =>
        {
            if (reference.GetScale().HasValue && style.GetScale().HasValue)
                return !ComparisonReports.IsApproximatelyEqual(reference.GetScale().Value, style.GetScale().Value);

            return false;
        });
    }

    private sealed class ItemFilter
    {
        public List<DrawingStyle> items;

        internal bool NameNotInList(DrawingStyle style)
        {
            return AllNamesDiffer(style, items);
        }

        internal bool IsExcluded(ObjectCopy copy)
        {
            if (!copy.GetIsHidden())
                return false;

            return !AnyWithinBound(copy, items);
        }

        internal bool ValueNotInList(DrawingStyle style)
        {
            return AllValuesDiffer(style, items);
        }

        internal bool IsExcludedByAll(ObjectCopy copy)
        {
            if (!copy.GetIsHidden())
                return false;

            return !AnyWithinBound(copy, items);
        }
    }

    [Serializable]
    private sealed class NameSelectors
    {
        public static Func<ObjectCopy, string> NameSelector;
        public static Func<ObjectCopy, string> PathSelector;
        public static Func<ObjectCopy, string> TitleSelector;
        public static readonly NameSelectors Instance = new NameSelectors();

        internal string SelectName(ObjectCopy copy)
        {
            return MessageCatalog.FromPath(copy.Name).ToPlainText();
        }

        internal string SelectPath(ObjectCopy copy)
        {
            return MessageCatalog.FromUrl(copy.Name).ToPlainText();
        }

        internal string SelectTitle(ObjectCopy copy)
        {
            return MessageCatalog.FromKey(copy.Name).ToPlainText();
        }
    }
}
