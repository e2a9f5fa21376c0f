/*
 * Turns Tekla model objects into their ISolid geometry, in input order. SolidTypes lists the same
 * five object kinds that ToSolids recognises.
 */
using System;
using System.Collections.Generic;
using Tekla.Structures.Model;
using Tekla.Structures.Solid;

public static class SolidConversion
{
    public static readonly Type[] SolidTypes = new[]
    {
        typeof(PourObject), typeof(Part), typeof(BoltArray), typeof(Reinforcement), typeof(BaseWeld)
    };
    
    public static List<ISolid> ToSolids(IEnumerable<ModelObject> input)
    {
        ModelObject item;
        var returnValue = new List<ISolid>();
        foreach (var inputObject in input)
        {
            item = inputObject;
            // Objects of any other type are skipped without error, so the result holds exactly one
            // solid per recognised object and can be shorter than the input.
            switch (item)
            {
                case Part part:
                    returnValue.Add(part.GetSolid());
                    break;
                case PourObject pour:
                    returnValue.Add(pour.GetSolid());
                    break;
                case BoltArray boltArray:
                    returnValue.Add(boltArray.GetSolid());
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
