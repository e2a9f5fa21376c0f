/*
 * Validates ReportDocument items, holding a message list and two nested helpers. One helper builds
 * a label from a document's Key between two pooled strings, and the other registers a
 * LabelProvider into a polymorphic validator.
 */
using System;
using System.Collections.Generic;
using FluentValidation;
using FluentValidation.Validators;
using Tekla.Structures.Model;

internal sealed class ItemValidator2 : EntityValidator2<ReportDocument>
{
	private readonly List<string> messages;

	[Serializable]
	private sealed class LabelFormatter
	{
		public static readonly ItemValidator2.LabelFormatter Instance = new ItemValidator2.LabelFormatter();

		public static Func<ReportDocument, string> LabelSelector;

		internal string FormatLabel(ReportDocument document)
		{
			return StringPool.GetString(744382641) + document.Key + StringPool.GetString(744419730);
		}
	}

	private sealed class RuleRegistrar
	{
		public bool Enabled;

		internal void AddRule(PolymorphicValidator<ReportDocument, ReportDocument> validator)
		{
			// Passes an empty rule-set array; the provider receives this instance's Enabled flag.
			validator.Add<ReportDocument>(new LabelProvider(this.Enabled), Array.Empty<string>());
		}
	}
}
