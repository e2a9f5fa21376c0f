/*
 * Id and optional upload date, held by ViewBuildingModelCommitFlow.
 */
using System;

namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class UncommittedModelInfo
    {
        public int Id { get; set; }
        public DateTime? UploadedDate { get; set; }
    }
}
