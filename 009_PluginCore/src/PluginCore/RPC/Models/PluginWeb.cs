/*
 * Defines shared view payloads: a location with clipping planes, element lists, colors and a
 * camera projection; its snapshot image; key/value pairs; a view comment that bundles title,
 * description, BCF identifiers, photos and location; and a clash test's name and GUID.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;

namespace PluginCore.RPC.Models
{
	/// <summary>
	/// Shares its name with the ClashModels LocationModel but has no camera vectors or model GUIDs,
	/// so the using directives in a file decide which of the two it gets.
	/// </summary>
	public class LocationModel
	{
		public string Guid;

		public LocationImage Snapshot;

		public List<ClippingPlane> ClippingPlanes;

		public List<Component> SelectedElements;

		public List<Coloring> ColorMappings;

		public List<Component> PeelingElements;

		public bool ElementsDefaultHidden;

		public BaseProjection CameraProjection;
	}
	/// <summary>
	/// Unlike the ClashModels LocationImage, this one has no image type field.
	/// </summary>
	public class LocationImage
	{
		public List<KeyValueShared> Metadata;

		public byte[] Data;

		public string FileName;

		public string BinaryStoreGuid;
	}
	public class KeyValueShared
	{
		public string Key;

		public string Value;
	}
	public class ClippingPlane
	{
		public Vector3D Location;

		public Vector3D Direction;
	}
	public class Component
	{
		public string IfcGuid;

		public string UniqueID;
	}
	public class Coloring
	{
		public string IfcGuid;

		public string Color;
	}
	public class ViewComment
	{
		public string Title;

		public string Description;

		public string BcfGuid;

		public string BCFFilename;

		public LocationModel Location;

		public List<PostTaskPhoto> Photos;

		public string LocationName;
	}
	public class ClashTests
	{
		public string name;

		public Guid GUID;
	}
}
