/// <summary>
/// Thin handler over SyncHandlerBase. The Apply methods forward group lists to ApplyToGroups with
/// fixed mode and force values. The Execute overloads clear their outputs, prepare from a model
/// source and collect into either two group lists or a table plus groups, then call Complete and
/// return Succeeded.
/// </summary>
[SchemaVersion(1)]
[Payload(0)]
internal sealed class SyncHandler : SyncHandlerBase
{
	internal void Process(ItemList items, ApplyMode mode, bool force)
	{
		ProcessList(items, mode, force);
	}

	public void HandleEvent(DataBuffer buffer)
	{
		HandleData(buffer);
	}

	internal void ApplyFlags(GroupList groups, ApplyMode mode, bool force)
	{
		ApplyToGroups(groups, mode, force);
	}

	public void ApplyDefault(GroupList groups)
	{
		ApplyFlags(groups, ApplyMode.Default, false);
	}

	public void ApplyForced(GroupList groups)
	{
		ApplyFlags(groups, ApplyMode.Default, true);
	}

	public void ApplyReadOnly(GroupList groups)
	{
		ApplyFlags(groups, ApplyMode.ReadOnly, false);
	}

	/// <summary>
	/// A failed run leaves the lists empty or partly filled; any exception from Prepare or
	/// CollectGroups is swallowed and only clears Succeeded, and Complete runs either way.
	/// </summary>
	public bool Execute(ModelSource source, RunOptions options, GroupList first, GroupList second)
	{
		first.Clear();
		second.Clear();
		try
		{
			Prepare(source, options);
			CollectGroups(first, second);
		}
		catch
		{
			Succeeded = false;
		}
		Complete();
		return Succeeded;
	}

	public bool Execute(ModelSource source, RunOptions options, GroupList groups)
	{
		// A throwaway GroupList(0) receives the second group output, which is not returned to the
		// caller.
		return Execute(source, options, groups, new GroupList(0));
	}

	public bool Execute(ModelSource source, RunOptions options, ResultTable table, GroupList groups)
	{
		table.Reset();
		groups.Clear();
		// Started is set before Prepare; the try, Complete and Succeeded sequence then matches the
		// group-list overload.
		Started = true;
		try
		{
			Prepare(source, options);
			CollectTable(table, groups);
		}
		catch
		{
			Succeeded = false;
		}
		Complete();
		return Succeeded;
	}

	public bool Execute(ModelSource source, RunOptions options, ResultTable table)
	{
		return Execute(source, options, table, new GroupList(0));
	}
}
