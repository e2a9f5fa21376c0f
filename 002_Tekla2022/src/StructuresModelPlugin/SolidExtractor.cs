/*
 * Gathers the solid geometry of model objects: each item is tested against the five types also
 * listed in SupportedTypes, and on the first match its solid is added, so the output follows input
 * order and items of other types are left out.
 */
using System.Collections.Generic;
using Tekla.Structures.Model;
using Tekla.Structures.Solid;

public static class SolidExtractor
{
	public static readonly System.Type[] SupportedTypes = new System.Type[5]
	{
		typeof(PourObject),
		typeof(Part),
		typeof(BoltArray),
		typeof(Reinforcement),
		typeof(BaseWeld)
	};

	public static List<ISolid> ExtractSolids(IEnumerable<ModelObject> source)
	{
		ModelObject modelObject = default(ModelObject);
		// Stays empty when the source is empty or holds no items of the supported types.
		List<ISolid> list = new List<ISolid>();
		foreach (ModelObject item in source)
		{
			modelObject = item;
			if (modelObject is Part part)
			{
				list.Add(part.GetSolid());
				continue;
			}
			if (modelObject is PourObject pourObject)
			{
				list.Add(pourObject.GetSolid());
				continue;
			}
			if (modelObject is BoltArray boltArray)
			{
				list.Add(boltArray.GetSolid());
				continue;
			}
			if (modelObject is Reinforcement reinforcement)
			{
				list.Add(reinforcement.GetSolid());
				continue;
			}
			if (modelObject is BaseWeld baseWeld)
			{
				list.Add(baseWeld.GetSolid());
				continue;
			}
		}
		return list;
	}
}
