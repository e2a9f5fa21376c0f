/*
 * Base for named plugin data items whose identity is the Guid string. Equality, ordering and
 * hashing look only at Guid, and Name is used only by ToString.
 */
using System;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Shared.Models
{
    public abstract class Plugin_AbstractData: IComparable, INamedEntity
    {
        public string Name { get; set; }
        
        public string Guid { get; set; }


        public override bool Equals(object obj)
        {
            // A null or other-typed argument yields null, which equals only a null Guid.
            string thisGUID = (obj as Plugin_AbstractData)?.Guid;      
            return thisGUID == this.Guid;
        }

        public int CompareTo(object obj)
        {
            // Needs a non-null Guid on this instance; an argument with a null Guid sorts before
            // it.
            return this.Guid.CompareTo((obj as Plugin_AbstractData)?.Guid);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Unchecked lets the constant product wrap, and a null Guid makes the nullable sum
                // null, which gives 0.
                return (
                    -1407724873 * 
                    -1521134295 + this.Guid?.GetHashCode()).GetValueOrDefault();
            }
        }

        public override string ToString()
        {
            return this.Name + " - " + this.Guid;
        }
    }
}
