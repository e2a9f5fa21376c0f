/*
 * Flags for model generation; None is 0 and UnScaledViews has value 1.
 */
using System;

namespace PluginCore.Upload.Models
{
    [Flags]
    enum ModelGeneration
    {
        None = 0,
        UnScaledViews = 1,
    }
}
