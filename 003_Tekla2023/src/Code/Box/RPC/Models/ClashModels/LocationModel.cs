/*
 * Captures a view location: snapshot, clipping planes, selected, coloured and peeled elements, and
 * camera projection. Each new instance gets a fresh GUID and non-null empty members, so callers
 * can add items without null checks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Markup;

namespace PluginCore.RPC.Models
{
    public class LocationModel
    {
        public string Guid = System.Guid.NewGuid().ToString("D");
        public LocationImage Snapshot = new LocationImage();
        public List<ClippingPlane> ClippingPlanes = new List<ClippingPlane>();
        public List<Component> SelectedElements = new List<Component>();
        public List<Coloring> ColorMappings = new List<Coloring>();
        public List<Component> PeelingElements = new List<Component>();
        /// <summary>
        /// Starts true; CameraProjection is the only member left null.
        /// </summary>
        public bool ElementsDefaultHidden = true;
        public BaseProjection CameraProjection;
    }
}
