/*
 * Perspective camera that hands the three camera vectors to BaseProjection and adds a field of
 * view. It reports the kind Perspective and the name IfcPerspectiveCamera; the field of view stays
 * public and writable.
 */
namespace PluginCore.RPC.Models
{
    public class PerspectiveProjection : BaseProjection
    {
        public double FieldOfView;

        public PerspectiveProjection(Vector3D cameraUpVector, Vector3D cameraViewPoint,
            Vector3D cameraDirection, double fieldOfView)
            : base(cameraUpVector, cameraViewPoint,
                cameraDirection)
        {
            FieldOfView = fieldOfView;
        }

        protected override ProjectionType Type => ProjectionType.Perspective;
        protected override string Name => "IfcPerspectiveCamera";
    }
}
