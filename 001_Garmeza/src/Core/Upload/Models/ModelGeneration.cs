/*
 * Flags for model generation; None is 0 and UnScaledViews is bit 1, so values combine with bitwise
 * OR.
 */
using System;

namespace Calbedex.Plugins.Core.Upload.Models {
    [Flags]
    public enum ModelGeneration {
        None = 0,
        UnScaledViews = 1,
    }
}
