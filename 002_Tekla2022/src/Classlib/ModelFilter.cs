/*
 * Mutable holder for a model id, a name, an optional parent id, an enabled flag and two id lists.
 * Every accessor reads or writes one field directly, with no checks.
 */
using System.Collections.Generic;

public sealed class ModelFilter
{
	private LongId boxTitleID;

	private string name;

	private LongId? dxCadID;

	private bool markedForPersisting;

	private List<LongId> actualModelDxCADsToAssignedDxCADs;

	private List<LongId> actualModelDxCADsToOldDxCADs;

	public LongId GetModelId()
	{
		return boxTitleID;
	}

	public void SetModelId(LongId boxTitleID)
	{
		this.boxTitleID = boxTitleID;
	}

	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}

	public LongId? GetParentId()
	{
		return dxCadID;
	}

	public void SetParentId(LongId? dxCadID)
	{
		this.dxCadID = dxCadID;
	}

	public bool GetIsEnabled()
	{
		return markedForPersisting;
	}

	public void SetIsEnabled(bool markedForPersisting)
	{
		this.markedForPersisting = markedForPersisting;
	}

	/// <summary>
	/// Returns the stored list itself, so changes made by the caller affect this object. It stays
	/// null until the setter has been called.
	/// </summary>
	public List<LongId> GetIncludedIds()
	{
		return actualModelDxCADsToAssignedDxCADs;
	}

	public void SetIncludedIds(List<LongId> actualModelDxCADsToAssignedDxCADs)
	{
		this.actualModelDxCADsToAssignedDxCADs = actualModelDxCADsToAssignedDxCADs;
	}

	public List<LongId> GetExcludedIds()
	{
		return actualModelDxCADsToOldDxCADs;
	}

	public void SetExcludedIds(List<LongId> actuelModelDxCADsToOldDxCADs)
	{
		actualModelDxCADsToOldDxCADs = actuelModelDxCADsToOldDxCADs;
	}
}
