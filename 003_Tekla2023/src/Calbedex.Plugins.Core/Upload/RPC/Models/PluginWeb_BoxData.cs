/*
 * Carries the data the plugin's web layer shows for one box, built by one of two static From
 * factories from either a BoxItem or an ElementWithBox plus its project catalog. Both factories
 * fill the same fields: name, folder, path, master id, version, selected status, whether a status
 * code is required and the status dropdown. They differ in where the status comes from. The
 * BoxItem overload asks the item itself, while the ElementWithBox overload looks up a project view
 * and a matching attribute and builds the dropdown through NumberFormatter.CreateStatus.
 */
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    public class PluginWeb_BoxData
    {
        private string boxName = string.Empty;

        private LongId? masterId;

        /// <summary>
        /// Defaults to -1 rather than null, the same value both factories substitute when the
        /// source has no folder id.
        /// </summary>
        private LongId? folderId = new LongId?((LongId)(-1L));

        private string path = "";

        private string version = "";

        private bool statusCodeRequired;

        private LongId? selectedStatusId;

        private BoxPropertyDropdown statusDropdown;

        [DataMember(IsRequired = false)]
        public string BoxName
        {
            get
            {
                return this.boxName;
            }
            set
            {
                this.boxName = value;
            }
        }

        public LongId? MasterId
        {
            get
            {
                return this.masterId;
            }
            set
            {
                this.masterId = value;
            }
        }

        public LongId? FolderId
        {
            get
            {
                return this.folderId;
            }
            set
            {
                this.folderId = value;
            }
        }

        public string Path
        {
            get
            {
                return this.path;
            }
            set
            {
                this.path = value;
            }
        }

        public string Version
        {
            get
            {
                return this.version;
            }
            set
            {
                this.version = value;
            }
        }

        public bool StatusCodeRequired
        {
            get
            {
                return this.statusCodeRequired;
            }
            set
            {
                this.statusCodeRequired = value;
            }
        }

        public LongId? SelectedStatusId
        {
            get
            {
                return this.selectedStatusId;
            }
            set
            {
                this.selectedStatusId = value;
            }
        }

        public BoxPropertyDropdown StatusDropdown
        {
            get
            {
                return this.statusDropdown;
            }
            set
            {
                this.statusDropdown = value;
            }
        }

        public PluginWeb_BoxData()
        {
        }

        /// <summary>
        /// Maps a BoxItem directly. A null BaseName becomes an empty string and a null FolderId
        /// becomes -1, so FolderId is never null after this call. Path is emptied whenever the
        /// folder is the root, whatever BoxItem.Path holds.
        /// </summary>
        public static PluginWeb_BoxData From(BoxItem boxFile)
        {
            PluginWeb_BoxData pluginWeb_BoxDatum = new PluginWeb_BoxData()
            {
                BoxName = boxFile.BaseName ?? string.Empty,
                FolderId = new LongId?(boxFile.FolderId ?? (LongId)(-1L)),
                Path = boxFile.FolderIsRoot() ? "" : boxFile.Path,
                MasterId = boxFile.BimObjectMasterId,
                Version = boxFile.Version,
                SelectedStatusId = boxFile.PropertiesStatusId(),
                StatusCodeRequired = boxFile.PropertiesRequiredStatusCode(),
                StatusDropdown = boxFile.StatusProperty()
            };
            return pluginWeb_BoxDatum;
        }

        public static PluginWeb_BoxData From(ElementWithBox boxFile, IProjectCatalog boxData)
        {
            // Finds the catalog's project view with identifier -988. A null catalog, a null info
            // list or no match all leave statusView null.
            IProjectView statusView = boxData?.GetProjectInfos()?.FirstOrDefault<IProjectView>((IProjectView v) => (long?)v?.GetIdentifier() == -988L);
            // Picks the element attribute whose identifier equals that view's identifier. When
            // statusView is null, the right side of the comparison is null as well.
            IStampedItem attribute = boxFile?.Attributes?.FirstOrDefault<IStampedItem>((IStampedItem a) => (long?)a?.GetIdentifier() == (long?)statusView?.GetIdentifier());
            PluginWeb_BoxData pluginWeb_BoxDatum = new PluginWeb_BoxData()
            {
                BoxName = boxFile?.Name ?? string.Empty,
                FolderId = new LongId?((LongId)(boxFile?.FolderId ?? -1L)),
                Path = (boxFile?.FolderId == (long)-1 ? "" : boxFile?.Path),
                MasterId = boxFile?.MasterId,
                Version = boxFile?.Version,
                SelectedStatusId = LongId.TryParse(attribute?.GetKeyValue()?.Key, out LongId statusId) ? new LongId?(statusId) : null
            };
            PluginWeb_BoxData bimBoxName = pluginWeb_BoxDatum;
            // A null catalog counts as not requiring a status code.
            bool statusCodeRequired = boxData?.HasProjects() ?? false;
            bimBoxName.StatusCodeRequired = statusCodeRequired;
            pluginWeb_BoxDatum.StatusDropdown = NumberFormatter.CreateStatus(statusView, attribute);
            return pluginWeb_BoxDatum;
        }
    }
}
