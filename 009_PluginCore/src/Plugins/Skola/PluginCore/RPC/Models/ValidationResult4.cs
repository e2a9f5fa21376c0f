/*
 * Flag set for model generation; None is 0 and UnScaledViews is bit value 1.
 */
using System;

namespace PluginCore.Upload.Models
{
	[Flags]
	internal enum ModelGeneration
	{
		None = 0,
		UnScaledViews = 1
	}
}
