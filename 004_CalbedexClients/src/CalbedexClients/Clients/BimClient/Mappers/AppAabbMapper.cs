/*
 * Converts axis-aligned boxes between the internal AppAabb and the two generated AppAABB types.
 * MapToInternal accepts either the CadPluginsClient or the CADClient form, MapToCommitFlow
 * produces the CadPluginsClient form, and MapToBimEntry produces the CADClient form. Each method
 * returns null for null input and otherwise copies the six extents field by field into a new
 * object, with no check that a minimum lies below its maximum. The two MapToInternal overloads are
 * chosen by the static type of the argument.
 */
using Calbedex.Plugins.Core.Client.Bim.Models;
using MapperBIM = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CadPluginsClient; 
using MapperCC = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CADClient; 

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class AppAabbMapper
    {
        public static AppAabb MapToInternal(this MapperBIM.AppAABB appAabb)
        {
            if (appAabb == null)
            {
                return null;
            }

            return new AppAabb
            {
                XMin = appAabb.XMin,
                XMax = appAabb.XMax,

                YMin = appAabb.YMin,
                YMax = appAabb.YMax,

                ZMin = appAabb.ZMin,
                ZMax = appAabb.ZMax
            };
        }

        public static AppAabb MapToInternal(this MapperCC.AppAABB appAabb)
        {
            if (appAabb == null)
            {
                return null;
            }

            return new AppAabb
            {
                XMin = appAabb.XMin,
                XMax = appAabb.XMax,

                YMin = appAabb.YMin,
                YMax = appAabb.YMax,

                ZMin = appAabb.ZMin,
                ZMax = appAabb.ZMax
            };
        }

        /// <summary>
        /// The target is the type behind the MapperBIM alias, which names the CadPluginsClient
        /// namespace.
        /// </summary>
        public static MapperBIM.AppAABB MapToCommitFlow(this AppAabb appAabb)
        {
            if (appAabb == null)
            {
                return null;
            }

            return new MapperBIM.AppAABB
            {
                XMin = appAabb.XMin,
                XMax = appAabb.XMax,

                YMin = appAabb.YMin,
                YMax = appAabb.YMax,

                ZMin = appAabb.ZMin,
                ZMax = appAabb.ZMax
            };
        }

        /// <summary>
        /// Used by BimEntryService.UploadCaptureElement, which sends a null result on unchanged.
        /// </summary>
        public static MapperCC.AppAABB MapToBimEntry(this AppAabb appAabb)
        {
            if (appAabb == null)
            {
                return null;
            }

            return new MapperCC.AppAABB
            {
                XMin = appAabb.XMin,
                XMax = appAabb.XMax,

                YMin = appAabb.YMin,
                YMax = appAabb.YMax,

                ZMin = appAabb.ZMin,
                ZMax = appAabb.ZMax
            };
        }
    }
}
