/*
 * Orthogonal camera that hands the three camera vectors to BaseProjection and adds a view-to-world
 * scale. It reports the kind Orthogonal and the name IfcOrthogonalCamera; the scale field stays
 * public and writable.
 */
namespace PluginCore.RPC.Models
{
    public class OrthogonalProjection : BaseProjection
    {
        public double ViewToWorldScale;

        public OrthogonalProjection(Vector3D cameraUpVector, Vector3D cameraViewPoint,
            Vector3D cameraDirection, double viewToWorldScale)
            : base(cameraUpVector, cameraViewPoint,
                cameraDirection)
        {
            ViewToWorldScale = viewToWorldScale;
        }

        protected override ProjectionType Type => ProjectionType.Orthogonal;
        protected override string Name => "IfcOrthogonalCamera";
    }
}
