/*
 * Collects the solid geometry of the model objects it is given, for five supported object kinds.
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

	/// <summary>
	/// Each object is tested as Part, PourObject, BoltArray, Reinforcement, then BaseWeld, and the
	/// first match supplies the solid. Objects of any other type are skipped, so the result can be
	/// shorter than the source. It keeps the source order.
	/// </summary>
	public static List<ISolid> ExtractSolids(IEnumerable<ModelObject> source)
	{
		ModelObject obj = default(ModelObject);
		List<ISolid> list = new List<ISolid>();
		foreach (ModelObject item in source)
		{
			obj = item;
			if (obj is Part part)
			{
				list.Add(part.GetSolid());
				continue;
			}
			if (obj is PourObject pourObject)
			{
				list.Add(pourObject.GetSolid());
				continue;
			}
			if (obj is BoltArray boltArray)
			{
				list.Add(boltArray.GetSolid());
				continue;
			}
			if (obj is Reinforcement reinforcement)
			{
				list.Add(reinforcement.GetSolid());
				continue;
			}
			if (obj is BaseWeld baseWeld)
			{
				list.Add(baseWeld.GetSolid());
				continue;
			}
		}
		return list;
	}
}
