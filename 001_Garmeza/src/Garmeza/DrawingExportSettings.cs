/*
 * Bundles the choices for a drawing export: one building model plus lists of sheets, views and
 * rooms, each settable on its own. Sheets and Views share the ViewFragment element type. Rooms is
 * the only member marked DataMember(IsRequired = false).
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PluginCore.RPC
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
				return buildingModel;
			}
			set
			{
				buildingModel = value;
			}
		}

		public List<ViewFragment> Sheets
		{
			get
			{
				return sheets;
			}
			set
			{
				sheets = value;
			}
		}

		public List<ViewFragment> Views
		{
			get
			{
				return views;
			}
			set
			{
				views = value;
			}
		}

		[DataMember(IsRequired = false)]
		public List<ViewRoom> Rooms
		{
			get
			{
				return rooms;
			}
			set
			{
				rooms = value;
			}
		}
	}
}
