/*
 * Merges an incoming change set into a stored discipline selection, mutating the passed selection
 * in place and returning it. Discipline is resolved from the original pairs and the first change
 * entry. Sub-discipline is resolved the same way only when a sub-discipline pair exists and a
 * discipline is present in the pairs or in the updated selection; otherwise it is cleared.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class DisciplineSelectionBuilder : IDisciplineMapper
{
	public PluginWeb_DisciplineSelection MapDiscipline(PluginWeb_DisciplineSelection disciplineSelection, List<PluginWeb_PropertyChanges> propertyChanges, List<KeyValueRpc_IdString> originalData) {
		var disciplineValue = originalData.Find(m => (long)m.Key == PropertiesConfig_Discipline.fixedDefinitionId);
		var subDisciplineValue = originalData.Find(m => (long)m.Key == DisciplinePropertyProvider.PropertyId);

		var firstChanges = propertyChanges.FirstOrDefault();
		var disciplineChange = firstChanges?.Changes.Find(m => (long)m.Key == PropertiesConfig_Discipline.fixedDefinitionId);

		SetDisciplineValues(disciplineChange, disciplineValue, ref disciplineSelection.Discipline, ref disciplineSelection.ConstantDiscipline, ref disciplineSelection.ConstantValueDiscipline);

		// This test reads Discipline and ConstantDiscipline after the call above has already
		// updated them.
		if ((disciplineValue != null || !string.IsNullOrEmpty(disciplineSelection.Discipline) || disciplineSelection.ConstantDiscipline) && subDisciplineValue != null) {
			var subDisciplineChange = firstChanges?.Changes.Find(m => (long)m.Key == DisciplinePropertyProvider.PropertyId);
			SetDisciplineValues(subDisciplineChange, subDisciplineValue, ref disciplineSelection.SubDiscipline, ref disciplineSelection.ConstantSubDiscipline, ref disciplineSelection.ConstantValueSubDiscipline);
		}
		else {
			SetDisciplineValues(null, null, ref disciplineSelection.SubDiscipline, ref disciplineSelection.ConstantSubDiscipline, ref disciplineSelection.ConstantValueSubDiscipline);
		}

		return disciplineSelection;
	}

	/// <summary>
	/// A missing original clears all three fields. An original equal to the marker string makes the
	/// field constant with its value taken from the change, or null without one; any other original
	/// becomes the value and drops the constant value.
	/// </summary>
	private void SetDisciplineValues(KeyValueRpc_IdObject change, KeyValueRpc_IdString original, ref string value, ref bool isConstant, ref string constantValue) {
		if (original == null) {
			value = null;
			isConstant = false;
			constantValue = null;
			return;
		}

		isConstant = original.Value.Equals(ResourceStrings.LookupString(-337339087), StringComparison.InvariantCulture);
		if (isConstant) {
			value = null;
			constantValue = (string)change?.Value;
			return;
		}

		value = original.Value;
		constantValue = null;
	}
}
