/*
 * Holds the conditions used by a validator of ItemFilter objects: a nested singleton whose methods
 * test the filter's time range (tgt), point list (tgp) and tgr value, plus static delegate fields
 * typed to match those methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;

// 筛选条件校验器
internal sealed class BindingFilters : EntityValidator2<ItemFilter>
{
    // 校验规则使用的条件
    [Serializable]
    private sealed class Predicates
    {
        /// <summary>
        /// Each delegate slot has the signature of one of the instance methods below.
        /// </summary>
        public static Func<ItemFilter, bool> IdleCheck;
        public static Func<ItemFilter, string> LabelGetter;
        public static Func<ItemFilter, bool> RunningCheck;
        public static Func<ItemFilter, bool> TargetCheck;
        public static Func<ItemFilter, bool> PointsCheck;
        public static Func<ItemFilter, string> NameGetter;
        public static Func<ItemFilter, bool> FlagCheck;
        /// <summary>
        /// Shared instance that the test methods can be bound to.
        /// </summary>
        public static readonly Predicates Instance = new Predicates();

        // 时间范围为空或尚未开始
        internal bool IsIdle(ItemFilter item)
        {
            // A missing range counts as idle; otherwise idle means StartTicks is zero, which makes
            // this the exact opposite of IsRunning for any non-null item.
            if (item.tgt == null)
            {
                return true;
            }
            return item.tgt.StartTicks == 0L;
        }

        // 获取标签
        internal string GetLabel(ItemFilter item)
        {
            // Ignores the item and returns a fixed pooled string.
            return StringPool.GetString(744383949);
        }

        // 时间范围已开始
        internal bool IsRunning(ItemFilter item)
        {
            if (item.tgt == null)
            {
                return false;
            }
            return item.tgt.StartTicks != 0L;
        }

        // 是否存在时间范围
        internal bool HasTarget(ItemFilter item)
        {
            // Unlike the other checks, this one accepts a null item and returns false for it.
            TimeRange range = item != null ? item.tgt : null;
            return range != null;
        }

        // 点列表不为空且没有元素
        internal bool HasNoPoints(ItemFilter item)
        {
            // Only an existing empty list passes: null gives false, [] gives true and [5] gives
            // false.
            List<long> points = item.tgp;
            if (points != null)
            {
                return !points.Any();
            }
            return false;
        }

        // 获取名称
        internal string GetName(ItemFilter item)
        {
            return StringPool.GetString(744383037);
        }

        // 是否设置了标志
        internal bool HasFlag(ItemFilter item)
        {
            // Any nonzero tgr counts, negative values included.
            return item.tgr != 0L;
        }
    }
}
