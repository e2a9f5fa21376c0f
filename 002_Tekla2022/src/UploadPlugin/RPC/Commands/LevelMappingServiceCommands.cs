/*
 * Exposes level mapping over a list of files as commands; Commit, Initialize and GetSetupColumns
 * forward to the LevelMappingService, while CanCommit accepts any list unchecked.
 */
using System.Collections.Generic;
using PluginCore.Upload.RPC.Models;

namespace PluginCore.Upload.RPC.Commands;

internal class LevelMappingServiceCommands : CommandBase, ICommandHandler<List<PluginWeb_File>, List<PluginWeb_File>>
{
	private readonly LevelMappingService _instance;

	internal LevelMappingServiceCommands(LevelMappingService instance)
	{
		_instance = instance;
	}

	/// <summary>
	/// Same resolved key as DisciplineMappingServiceCommands.
	/// </summary>
	public override string CommandsNamespace => StringTable.Resolve(-1556146550);

	public void Commit(List<PluginWeb_File> obj)
	{
		_instance.Commit(obj);
	}

	public bool CanCommit(List<PluginWeb_File> obj)
	{
		return true;
	}

	public List<PluginWeb_File> Initialize()
	{
		return _instance.Initialize();
	}

	public List<PluginWeb_CustomColumn> GetSetupColumns()
	{
		return _instance.GetSetupColumns();
	}
}
