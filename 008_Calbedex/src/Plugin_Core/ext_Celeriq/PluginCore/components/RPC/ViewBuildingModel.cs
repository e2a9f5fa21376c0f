/*
 * Needed for Nullable<DateTime> below. The class describes one building model: its ID, the
 * BuildingID of its owning building, a name, an external identifier, a surroundings flag, a file
 * name, an optional upload time and a ViewFragment. All members are plain fields stored as given.
 * Nothing checks that BuildingID refers to an existing ViewBuilding.
 */
using System;

namespace PluginCore.RPC
{
    public class ViewBuildingModel
    {
       
        private int _ID;
       
        private int _BuildingID;
     
        private string _Name;
       
        /// <summary>
        /// A free-form string; nothing here ties it to the ExternalID fields of
        /// UploadResultDrawingInfo or ResponseLevelsElevationMapping.
        /// </summary>
        private string _ExternalID;

        private bool _Surroundings;
 
        private string _FileName;
      
        /// <summary>
        /// Nullable, so "no upload date" is HasValue == false rather than DateTime.MinValue; read
        /// it through HasValue or GetValueOrDefault to avoid InvalidOperationException from .Value.
        /// </summary>
        private Nullable<DateTime> _UploadedDate;

        private ViewFragment _MainUpload;
   
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                this._ID = value;
            }
        }

        public int BuildingID
        {
            get
            {
                return this._BuildingID;
            }
            set
            {
                this._BuildingID = value;
            }
        }
      
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }
     
        public string ExternalID
        {
            get
            {
                return this._ExternalID;
            }
            set
            {
                this._ExternalID = value;
            }
        }
       
        public bool Surroundings
        {
            get
            {
                return this._Surroundings;
            }
            set
            {
                this._Surroundings = value;
            }
        }

        /// <summary>
        /// Optional when read by a serializer that honours data-member attributes; if absent it
        /// stays null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string FileName
        {
            get
            {
                return this._FileName;
            }
            set
            {
                this._FileName = value;
            }
        }
   
        /// <summary>
        /// Optional as well; if the member is missing, the field keeps null, the same as no upload
        /// date.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public Nullable<DateTime> UploadedDate
        {
            get
            {
                return this._UploadedDate;
            }
            set
            {
                this._UploadedDate = value;
            }
        }
      
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public ViewFragment MainUpload
        {
            get
            {
                return this._MainUpload;
            }
            set
            {
                this._MainUpload = value;
            }
        }
    }
}
