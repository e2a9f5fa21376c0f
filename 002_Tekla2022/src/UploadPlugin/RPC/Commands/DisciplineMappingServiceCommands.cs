/*
 * Exposes discipline mapping as commands over a DisciplineMappingService, with local rules: any
 * selection may be committed, and a fixed default replaces a null from Initialize. Its namespace
 * uses the same key as LevelMappingServiceCommands.
 */
using System.Collections.Generic;
using PluginCore.Upload.RPC.Models;

namespace PluginCore.Upload.RPC.Commands;

internal class DisciplineMappingServiceCommands : CommandBase, ICommandHandler<PluginWeb_DisciplineSelection, PluginWeb_DisciplineSelection>
{
	private readonly DisciplineMappingService _instance;

	internal DisciplineMappingServiceCommands(DisciplineMappingService instance)
	{
		_instance = instance;
	}

	public override string CommandsNamespace => StringTable.Resolve(-1556146550);

	public List<string?> GetAllDisciplines()
	{
		return _instance.GetAllDisciplines();
	}

	public void Commit(PluginWeb_DisciplineSelection obj)
	{
		_instance.Commit(obj);
		// Called only after Commit returns, so it runs on the already committed selection.
		_instance.CallDisciplineAndSetCallback();
	}

	public bool CanCommit(PluginWeb_DisciplineSelection obj)
	{
		return true;
	}

	public PluginWeb_DisciplineSelection Initialize()
	{
		// Default has empty discipline values, constant discipline on, constant sub-discipline off
		// and blank sub-discipline on.
		return _instance.Initialize() ?? new PluginWeb_DisciplineSelection
		{
			Discipline = string.Empty,
			SubDiscipline = string.Empty,
			ConstantDiscipline = true,
			ConstantSubDiscipline = false,
			BlankSubDiscipline = true,
			ConstantValueDiscipline = string.Empty,
			ConstantValueSubDiscipline = string.Empty
		};
	}

	public List<PluginWeb_CustomColumn> GetSetupColumns()
	{
		// Always a new empty list; the service is not consulted.
		return new List<PluginWeb_CustomColumn>();
	}
}
