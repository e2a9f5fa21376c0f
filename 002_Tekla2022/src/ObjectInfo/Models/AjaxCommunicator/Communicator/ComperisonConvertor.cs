/*
 * Nested singleton that formats labels for a ModelContext. FormatName wraps the key in
 * parentheses, so a key of 42 gives "(42)". GetCode always returns "()".
 */
using System;

internal sealed class LabelProvider : EntityValidator2<ModelContext>
{
	[Serializable]
	private sealed class LabelCache
	{
		public static Func<ModelContext, string> NameSelector;

		public static Func<ModelContext, string> CodeSelector;

		public static readonly LabelCache Instance = new LabelCache();

		internal string FormatName(ModelContext c)
		{
			return "(" + c.Key + ")";
		}

		internal string GetCode(ModelContext c)
		{
			return "()";
		}
	}
}
