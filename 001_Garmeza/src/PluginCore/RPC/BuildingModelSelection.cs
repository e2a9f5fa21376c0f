/*
 * Declares two plain data classes: a building model selection with an external id and optional
 * message box text and title, and a building's name, status, status detail and site rights id.
 */
using System;
using System.Net.Http;
using System.Windows;
using System.Windows.Threading;

namespace PluginCore.RPC
{
    public class BuildingModelSelection
    {
        public string BuildingModelExternalId { get; set; }

        public Boolean ShowMsgBox { get; set; }
       
        public string DisplayMessage { get; set; }

        public string Title { get; set; }

    }


    public class BuildingStatus
    {
        public string Name { get; set; }

        public BuildingStatusEnum Status { get; set; }

        public string StatusDetail { get; set; }

        public int SiteRightsID { get; set; }
    }
}
