/*
 * Maps capture element types (Invalid, point cloud, 360 image and 2D image) between the internal
 * CaptureElementType and the two generated CaptureElementTypeEnum types. Each method is a switch
 * expression with one arm per member and a discard arm that throws UnknownEnumMappingException, so
 * a value with no named arm never maps to another member. The generated enums spell the point
 * cloud member Pointcloud, while the internal enum uses PointCloud; the other members share their
 * names.
 */
using System.Diagnostics.CodeAnalysis;
using GeneratedCadBimClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CADClient;
using GeneratedHttpCaptureElementTypeEnum = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CadPluginsClient.CaptureElementTypeEnum;
using InternalCaptureElementType = Calbedex.Plugins.Core.Client.Bim.Models.CaptureElementType;
using InternalModels = Calbedex.Plugins.Core.Client.Bim.Models;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    /// <summary>
    /// Turns off StyleCop rule SA1602 for this class, with generated client items given as the
    /// justification.
    /// </summary>
    [SuppressMessage("Style Cop", "SA1602:Enumeration items should be documented", Justification = "Generated Client Item")]
    internal static class CaptureElementTypeMapper
    {
        /// <summary>
        /// For example, GeneratedHttpCaptureElementTypeEnum.Pointcloud yields
        /// InternalCaptureElementType.PointCloud. Invalid is an ordinary member that maps to
        /// Invalid; only values with no arm throw.
        /// </summary>
        public static InternalCaptureElementType MapToInternal(
            this GeneratedHttpCaptureElementTypeEnum captureElementType)
        {
            // Shared.Exceptions resolves through the enclosing Calbedex.Plugins.Core.Client
            // namespace. It is therefore the same UnknownEnumMappingException that the other
            // mappers reach through a using directive.
            return captureElementType switch
            {
                GeneratedHttpCaptureElementTypeEnum.Invalid => InternalCaptureElementType.Invalid,
                GeneratedHttpCaptureElementTypeEnum.Pointcloud => InternalCaptureElementType.PointCloud,
                GeneratedHttpCaptureElementTypeEnum.Image360 => InternalCaptureElementType.Image360,
                GeneratedHttpCaptureElementTypeEnum.Image2D => InternalCaptureElementType.Image2D,
                _ => throw new Shared.Exceptions.UnknownEnumMappingException(captureElementType),
            };
        }

        /// <summary>
        /// Overload for the CADClient enum, chosen by the receiver's static type, with arms
        /// identical to the CadPluginsClient version.
        /// </summary>
        public static InternalCaptureElementType MapToInternal(
            this GeneratedCadBimClient.CaptureElementTypeEnum captureElementType)
        {
            return captureElementType switch
            {
                GeneratedCadBimClient.CaptureElementTypeEnum.Invalid => InternalCaptureElementType.Invalid,
                GeneratedCadBimClient.CaptureElementTypeEnum.Pointcloud => InternalCaptureElementType.PointCloud,
                GeneratedCadBimClient.CaptureElementTypeEnum.Image360 => InternalCaptureElementType.Image360,
                GeneratedCadBimClient.CaptureElementTypeEnum.Image2D => InternalCaptureElementType.Image2D,
                _ => throw new Shared.Exceptions.UnknownEnumMappingException(captureElementType),
            };
        }

        /// <summary>
        /// Reverses the first MapToInternal, writing the CadPluginsClient enum for the CommitFlow
        /// direction and fixing Pointcloud's spelling on the way back.
        /// </summary>
        public static GeneratedHttpCaptureElementTypeEnum MapToCommitFlow(
            this InternalCaptureElementType captureElementType)
        {
            return captureElementType switch
            {
                InternalCaptureElementType.Invalid => GeneratedHttpCaptureElementTypeEnum.Invalid,
                InternalCaptureElementType.PointCloud => GeneratedHttpCaptureElementTypeEnum.Pointcloud,
                InternalCaptureElementType.Image360 => GeneratedHttpCaptureElementTypeEnum.Image360,
                InternalCaptureElementType.Image2D => GeneratedHttpCaptureElementTypeEnum.Image2D,
                _ => throw new Shared.Exceptions.UnknownEnumMappingException(captureElementType),
            };
        }

        /// <summary>
        /// Reverses the CADClient MapToInternal. Its four arms mean a CADClient value taken through
        /// the internal enum and back returns its starting value for every named member.
        /// </summary>
        public static GeneratedCadBimClient.CaptureElementTypeEnum MapToBimEntry(
            this InternalCaptureElementType captureElementType)
        {
            return captureElementType switch
            {
                InternalCaptureElementType.Invalid => GeneratedCadBimClient.CaptureElementTypeEnum.Invalid,
                InternalCaptureElementType.PointCloud => GeneratedCadBimClient.CaptureElementTypeEnum.Pointcloud,
                InternalCaptureElementType.Image360 => GeneratedCadBimClient.CaptureElementTypeEnum.Image360,
                InternalCaptureElementType.Image2D => GeneratedCadBimClient.CaptureElementTypeEnum.Image2D,
                _ => throw new Shared.Exceptions.UnknownEnumMappingException(captureElementType),
            };
        }
    }
}
