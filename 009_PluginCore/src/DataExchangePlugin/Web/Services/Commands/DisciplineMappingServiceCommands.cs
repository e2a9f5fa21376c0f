/*
 * Puts a discipline-mapping service behind the ICommands contract for
 * PluginWeb_DisciplineSelection, under the "Commands" namespace. Initialize loads the stored
 * selection or builds defaults; Commit saves the edited selection and then closes the window.
 */
using PluginCore.Shared.Services;
using PluginCore.Upload.RPC.Models;
using System.Collections.Generic;

namespace PluginCore.Upload.RPC.Commands
{
	internal class DisciplineMappingServiceCommands : AbstractCommand, ICommands<PluginWeb_DisciplineSelection, PluginWeb_DisciplineSelection>
	{
		private readonly IDisciplineMappingService _instance;

		internal DisciplineMappingServiceCommands(IDisciplineMappingService instance)
		{
			_instance = instance;
		}

		public override string CommandsNamespace
		{
			get
			{
				return "Commands";
			}
		}

		public List<string> GetAllDisciplines()
		{
			return _instance.GetAllDisciplines();
		}

		public void Commit(PluginWeb_DisciplineSelection obj)
		{
			// The selection is stored before CloseWindow runs, so it is already saved when the
			// window goes away.
			_instance.SetDisciplineSelection(obj);
			_instance.CloseWindow();
		}

		public bool CanCommit(PluginWeb_DisciplineSelection obj)
		{
			// Every selection is accepted, so any validation has to happen before Commit.
			return true;
		}

		public PluginWeb_DisciplineSelection Initialize()
		{
			PluginWeb_DisciplineSelection disciplineSelection = _instance.GetDisciplineSelection();
			// If no selection has been stored yet, the defaults below are returned: empty text
			// values, a constant discipline and a blank sub-discipline.
			if (disciplineSelection != null)
			{
				return disciplineSelection;
			}
			PluginWeb_DisciplineSelection pluginWeb_DisciplineSelection = new PluginWeb_DisciplineSelection();
			pluginWeb_DisciplineSelection.Discipline = string.Empty;
			pluginWeb_DisciplineSelection.SubDiscipline = string.Empty;
			pluginWeb_DisciplineSelection.ConstantDiscipline = true;
			pluginWeb_DisciplineSelection.ConstantSubDiscipline = false;
			pluginWeb_DisciplineSelection.BlankSubDiscipline = true;
			pluginWeb_DisciplineSelection.ConstantValueDiscipline = string.Empty;
			pluginWeb_DisciplineSelection.ConstantValueSubDiscipline = string.Empty;
			return pluginWeb_DisciplineSelection;
		}

		/// <summary>
		/// Returns a new empty list on every call, so this mapping sets up no extra columns.
		/// </summary>
		public List<PluginWeb_CustomColumn> GetSetupColumns()
		{
			return new List<PluginWeb_CustomColumn>();
		}
	}
}
