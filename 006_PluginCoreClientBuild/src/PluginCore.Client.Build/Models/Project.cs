/*
 * Implements IProject, the interface that GetAllProjects, GetInitialProject and GetProject return.
 * It holds a project's id, name, photo url, star, block and MFA flags, optional site and
 * site-right ids, the time it was last used, its CAD modules, and two folder flags.
 */
using System;
using Calbedex.Shared.RPC;
using Calbedex.Plugins.Core.Client.Build.Interfaces;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;

namespace Calbedex.Plugins.Core.Client.Build.Models
{
    public class Project : IProject
    {
        public RPC_ID Id { get; set; }
        public string Name { get; set; }
        public string PhotoUrl { get; set; }
        public bool IsStarred { get; set; }
        public bool IsBlocked { get; set; }
        public bool IsMfaRequired { get; set; }
        public int? SiteRightId { get; set; }
        public DateTime? LastUsedByUser { get; set; }
        public List<CadModule> Modules { get; set; }
        public bool BoxFolderRequired { get; set; }
        public int? SiteId { get; set; }
        public bool HasFolderAccess { get; set; }
    }
}
