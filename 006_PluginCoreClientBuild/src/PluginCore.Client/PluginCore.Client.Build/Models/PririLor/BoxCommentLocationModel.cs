/*
 * Holds the saved view for a box comment location. This covers the snapshot image and its cache
 * path, the camera position, direction, up vector and projection, clipping planes, selected,
 * colored and peeled elements, the visibility default, the building context and an optional full
 * view state.
 */
using Calbedex.Shared.Geometry3D;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class BoxCommentLocationModel
    {
        public string Guid { get; set; }
        public PostLocationImage Snapshot { get; set; }
        public string SnapshotCachePath { get; set; }
        public int? Index { get; set; }
        public Double3 ViewPoint { get; set; }
        public Double3 Direction { get; set; }
        public Double3 UpVector { get; set; }
        /// <summary>
        /// AspectRatio and ViewToWorldScale are nullable and may be absent, while FieldOfView
        /// always holds a number, which defaults to 0.
        /// </summary>
        public double? AspectRatio { get; set; }
        public double FieldOfView { get; set; }
        public double? ViewToWorldScale { get; set; }
        public CameraProjectionType CameraProjectionType { get; set; }
        public List<BoxCommentLocationModelClippingPlane> ClippingPlanes { get; set; }
        public List<BoxCommentLocationModelComponent> SelectedElements { get; set; }
        public List<BoxCommentLocationModelColoring> ColorMappings { get; set; }
        public List<BoxCommentLocationModelComponent> PeelingElements { get; set; }
        public bool ElementsDefaultHidden { get; set; }
        public string ExcessiveBcfComponentsMessage { get; set; }
        public int? BuildingId { get; set; }
        public int? BuildingBaseId { get; set; }
        public string BranchName { get; set; }
        public ViewLocationState LocationState { get; set; }
    }
}
