/*
 * Holds version components as a list of integers; the class performs no parsing and no comparison
 * itself, and the list is null until assigned.
 */
using System.Collections.Generic;

namespace PluginCore.RPC
{
    public class VersionParser
    {
      
        private List<int> _VersionNumbers;

        public List<int> VersionNumbers
        {
            get
            {
                return this._VersionNumbers;
            }
            set
            {
                this._VersionNumbers = value;
            }
        }
    }
}
