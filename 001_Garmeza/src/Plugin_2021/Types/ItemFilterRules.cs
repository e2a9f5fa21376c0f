/*
 * Declares a validator over SelectionCriteria whose nested class holds the predicates and
 * selectors used on criteria. These test whether a Source is present and whether its ItemCode is
 * zero, whether the Ids list is present but empty, and whether SecondId is set. Two selectors
 * return fixed resource strings. Static delegate fields with matching signatures sit next to them,
 * with one shared instance to bind them to.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ItemFilterRules : EntityValidator2<SelectionCriteria>
{
    [Serializable]
    private sealed class FilterPredicates
    {
        public static Func<SelectionCriteria, bool> cachedUnassignedFilter;

        public static Func<SelectionCriteria, string> cachedLabelSelector;

        public static Func<SelectionCriteria, bool> cachedNonZeroFilter;

        public static Func<SelectionCriteria, bool> cachedLinkedFilter;

        public static Func<SelectionCriteria, bool> cachedChildlessFilter;

        public static Func<SelectionCriteria, string> cachedKeySelector;

        public static Func<SelectionCriteria, bool> cachedFlagFilter;

        public static readonly FilterPredicates Instance = new FilterPredicates();

        /// <summary>
        /// A null Source counts as unassigned, just like an ItemCode of 0. For a non-null criteria
        /// this is the exact opposite of HasNonZeroCode.
        /// </summary>
        internal bool IsUnassignedOrZero (SelectionCriteria criteria)
        {
            if ( criteria.Source == null )
            {
                return true;
            }
            return criteria.Source.ItemCode == 0L;
        }

        internal string GetDefaultLabel (SelectionCriteria criteria)
        {
            // Returns the same string whatever criteria is passed.
            return ResourceStrings.LookupString(-337334545);
        }

        internal bool HasNonZeroCode (SelectionCriteria criteria)
        {
            if ( criteria.Source == null )
            {
                return false;
            }
            return criteria.Source.ItemCode != 0L;
        }

        internal bool HasLinkedItem (SelectionCriteria criteria)
        {
            // Unlike the other predicates, this one also accepts a null criteria and returns false
            // for it.
            ItemState source = criteria != null ? criteria.Source : null;
            return source != null;
        }

        internal bool HasNoChildren (SelectionCriteria criteria)
        {
            // A null Ids list gives false, so only a list that exists but is empty counts as
            // having no children.
            List<long> ids = criteria.Ids;
            if ( ids == null )
            {
                return false;
            }
            return !ids.Any<long>();
        }

        internal string GetDefaultKey (SelectionCriteria criteria)
        {
            return ResourceStrings.LookupString(-337336033);
        }

        internal bool HasFlag (SelectionCriteria criteria)
        {
            // Any non-zero SecondId counts, including negative ones.
            return criteria.SecondId != 0L;
        }
    }
}
