/*
 * Describes one clipping plane of a comment view as a location point and a direction.
 */
using Calbedex.Shared.Geometry3D;
using System.Reflection;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class BoxCommentLocationModelClippingPlane
    {
        public Double3 Location { get; set; }
        public Double3 Direction { get; set; }
    }
}
