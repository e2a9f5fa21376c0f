/*
 * Holds the outcome of an upload: two integer identifiers for the building model and a list of
 * per-drawing results. Each UploadResultDrawingInfo in that list pairs an external identifier with
 * a numeric ID. A caller can use those pairs to match local drawings to the IDs they received.
 */
using System.Collections.Generic;

namespace PluginCore.RPC
{
    public class UploadResult
    {
     
        private int _BuildingModelBaseID;
     
        private int _BuildingModelID;

        /// <summary>
        /// Null until assigned, so callers must check for null before iterating; an empty list and
        /// a null list are different states.
        /// </summary>
        private List<UploadResultDrawingInfo> _Drawings;
      
        public int BuildingModelBaseID
        {
            get
            {
                return this._BuildingModelBaseID;
            }
            set
            {
                this._BuildingModelBaseID = value;
            }
        }
    
        public int BuildingModelID
        {
            get
            {
                return this._BuildingModelID;
            }
            set
            {
                this._BuildingModelID = value;
            }
        }
     
        public List<UploadResultDrawingInfo> Drawings
        {
            get
            {
                return this._Drawings;
            }
            set
            {
                this._Drawings = value;
            }
        }
    }
}
