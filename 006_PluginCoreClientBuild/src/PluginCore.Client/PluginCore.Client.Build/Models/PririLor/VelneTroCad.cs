/*
 * A project entry that implements IProject. It holds the name and ID, optional site and site right
 * IDs, modules, application types, starred, blocked and MFA flags, a photo URL, field and box
 * access levels, and folder access.
 */
using Calbedex.Plugins.Core.Client.Build.Interfaces;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Shared.RPC;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class VelneTroCad : IProject
    {
        public string Name { get; set; }
        public RPC_ID Id { get; set; }
        public int? SiteRightId { get; set; }
        public int? SiteId { get; set; }
        public List<CadModule> Modules { get; set; }
        public List<ApplicationType> ApplicationType { get; set; }
        public bool IsStarred { get; set; }
        public string PhotoUrl { get; set; }
        public bool IsBlocked { get; set; }
        public bool IsMfaRequired { get; set; }
        public FieldLevel FieldLevel { get; set; }
        public BoxLevel BoxLevel { get; set; }
        public bool HasFolderAccess { get; set; }
    }
}
