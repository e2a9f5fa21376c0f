/*
 * Carries a building model with three lists, sheets and views as ViewFragment entries and rooms as
 * ViewRoom entries, in one settings object. Each property only stores and returns its backing
 * field, with no copying, checking or defaults, so an unset list reads as null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class DrawingExportSettings
    {
        private ViewBuildingModel buildingModel;
        private List<ViewFragment> sheets;
        private List<ViewFragment> views;
        private List<ViewRoom> rooms;

        public ViewBuildingModel BuildingModel
        {
            get
            {
                return this.buildingModel;
            }
            set
            {
                this.buildingModel = value;
            }
        }

        public List<ViewFragment> Sheets
        {
            get
            {
                return this.sheets;
            }
            set
            {
                this.sheets = value;
            }
        }

        public List<ViewFragment> Views
        {
            get
            {
                return this.views;
            }
            set
            {
                this.views = value;
            }
        }

        /// <summary>
        /// Rooms is marked optional for serialization, so a message without it can still be read
        /// and the list is left null rather than empty.
        /// </summary>
        [DataMember(IsRequired = false)]
        public List<ViewRoom> Rooms
        {
            get
            {
                return this.rooms;
            }
            set
            {
                this.rooms = value;
            }
        }
    }
}
