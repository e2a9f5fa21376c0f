/*
 * Stores a log message and a view-display flag. HandleSettings passes the flag to the user
 * configuration.
 */
using System;
using System.Linq.Expressions;
using Calbedex.Plugins.Core.Config;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    internal class PluginWeb_UploadExportSettings
    {
        private string logMessage;
        private bool displayViews;

        public string LogMessage { get => logMessage; set => logMessage = value; }
        public bool DisplayViews { get => displayViews; set => displayViews = value; }

        //Change for user settings
        public void HandleSettings()
        {
            // Builds the expression tree u => u.ShowViewsInUI by reflecting on the getter's method
            // name. SetProperty gets the property as an expression plus the value to store. If the
            // getter is absent, GetMethod returns null and Expression.Property throws. The lambda
            // also needs the property to be bool.
            var userConfigParameter = Expression.Parameter(typeof(UserConfig));
            UserConfig.SetProperty(
            Expression.Lambda<Func<UserConfig, bool>>(
                Expression.Property(userConfigParameter, typeof(UserConfig).GetMethod("get_ShowViewsInUI")),
                userConfigParameter),
            DisplayViews);
        }
    }
}
