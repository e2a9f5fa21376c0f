/*
 * Turns Tekla model objects into their solids. Parts, pour objects, bolt arrays, reinforcements
 * and welds each call their own GetSolid, and results keep input order.
 */
using System;
using System.Collections.Generic;
using Tekla.Structures.Model;
using Tekla.Structures.Solid;

public static class SolidConversion
{
    /// <summary>
    /// Lists the same five types that ToSolids handles, so a type added here needs a matching case
    /// below.
    /// </summary>
    public static readonly Type[] SolidTypes = new[]
    {
        typeof(PourObject), typeof(Part), typeof(BoltArray), typeof(Reinforcement), typeof(BaseWeld)
    };
    
    public static List<ISolid> ToSolids(IEnumerable<ModelObject> input)
    {
        ModelObject item;
        var returnValue = new List<ISolid>();
        foreach (var item1 in input)
        {
            item = item1;
            // Objects of any other type are skipped silently, so the result can be shorter than
            // the input and indexes need not line up.
            switch (item)
            {
                case Part part:
                    returnValue.Add(part.GetSolid());
                    break;
                case PourObject obj:
                    returnValue.Add(obj.GetSolid());
                    break;
                case BoltArray array:
                    returnValue.Add(array.GetSolid());
                    break;
                case Reinforcement reinforcement:
                    returnValue.Add(reinforcement.GetSolid());
                    break;
                case BaseWeld weld:
                    returnValue.Add(weld.GetSolid());
                    break;
            }
        }
        
        return returnValue;
    }
}
