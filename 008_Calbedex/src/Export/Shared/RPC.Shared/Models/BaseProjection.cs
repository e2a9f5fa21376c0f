/*
 * Abstract camera description for the perspective and orthogonal projections. The constructor
 * stores the up vector, view point and direction in read-only fields, and getter properties expose
 * them. Subclasses supply the projection kind and name.
 */
namespace PluginCore.RPC.Models
{
    public abstract class BaseProjection
    {
        private readonly Vector3D _cameraUpVector;
        private readonly Vector3D _cameraViewPoint;
        private readonly Vector3D _cameraDirection;
        /// <summary>
        /// The constructor does not set this, so it stays null until a caller assigns it.
        /// </summary>
        public double? AspectRatio;

        protected abstract ProjectionType Type { get; }
        protected abstract string Name { get; }

        protected BaseProjection(Vector3D cameraUpVector, Vector3D cameraViewPoint,
            Vector3D cameraDirection)
        {
            _cameraUpVector = cameraUpVector;
            _cameraViewPoint = cameraViewPoint;
            _cameraDirection = cameraDirection;
        }

        public Vector3D CameraViewPoint => _cameraViewPoint;
        public Vector3D CameraDirection => _cameraDirection;
        public Vector3D CameraUpVector => _cameraUpVector;


        public enum ProjectionType
        {
            None,
            Perspective,
            Orthogonal
        }
    }
}
