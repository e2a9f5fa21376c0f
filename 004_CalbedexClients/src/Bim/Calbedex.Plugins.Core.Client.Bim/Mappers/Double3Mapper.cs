/*
 * Copies X, Y and Z between the internal Double3 and the vector types of the two generated
 * clients. On the way in, a null vector becomes Double3.Zero instead of null, so a missing vector
 * reads the same as the origin. On the way out, the methods take a Double3 with no null check and
 * always return a new object.
 */
using Calbedex.Shared.Geometry3D;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class Double3Mapper
    {
        public static Double3 MapToInternal(
            this GeneratedClients.CadPluginsClient.BuildingModel2dUploadVec3 vector3)
        {
            if (vector3 == null)
            {
                // This zero fallback applies only when the method is called directly with null.
                // DrawingInfoMapper calls it through ?., so a null Origin, UVec or VVec there
                // stays null and never reaches this line.
                return Double3.Zero;
            }

            return new Double3
            {
                X = vector3.X,
                Y = vector3.Y,
                Z = vector3.Z
            };
        }

        public static Double3 MapToInternal(
            this GeneratedClients.CADClient.DrawingInfoVec3 vector3)
        {
            if (vector3 == null)
            {
                return Double3.Zero;
            }

            return new Double3
            {
                X = vector3.X,
                Y = vector3.Y,
                Z = vector3.Z
            };
        }

        /// <summary>
        /// There is no null check here, unlike the inbound methods. Each call creates a separate
        /// generated vector instance.
        /// </summary>
        public static GeneratedClients.CadPluginsClient.BuildingModel2dUploadVec3 MapToCommitFlow(this Double3 vector3)
        {
            return new GeneratedClients.CadPluginsClient.BuildingModel2dUploadVec3
            {
                X = vector3.X,
                Y = vector3.Y,
                Z = vector3.Z
            };
        }

        public static GeneratedClients.CADClient.DrawingInfoVec3 MapToBimEntry(this Double3 vector3)
        {
            return new GeneratedClients.CADClient.DrawingInfoVec3
            {
                X = vector3.X,
                Y = vector3.Y,
                Z = vector3.Z
            };
        }
    }
}
