/*
 * Collects the details of one error for logging: a tracking ID, optional project and site-rights
 * IDs, the exception message, type and stack trace, custom and user messages, the plugin and its
 * version, and a criticality flag. Every member is a private field behind a plain get/set
 * property, with no validation and no defaults beyond those of the language.
 */
#pragma warning disable CS1591

namespace PluginCore.RPC
{
    using System;

    public class PririLorErrorLogEntry
    {
        private String _errorTrackingID;

        private Nullable<Int32> _projectID;

        private Nullable<Int32> _siteRightsID;

        private String _exceptionMessage;

        private String _exceptionType;

        private String _stackTrace;

        private String _customMessage;

        private String _userMessage;

        private String _plugin;

        private String _pluginVersion;

        private Boolean _isCritical;

        /// <summary>
        /// This property name starts with a lowercase letter, unlike the others, so any code that
        /// refers to it by name must use errorTrackingID exactly.
        /// </summary>
        public String errorTrackingID
        {
            get
            {
                return this._errorTrackingID;
            }
            set
            {
                this._errorTrackingID = value;
            }
        }

        /// <summary>
        /// Nullable, so an entry can carry no project at all; null is distinct from 0, which is a
        /// stored value.
        /// </summary>
        public Nullable<Int32> ProjectID
        {
            get
            {
                return this._projectID;
            }
            set
            {
                this._projectID = value;
            }
        }

        /// <summary>
        /// Also nullable and independent of ProjectID, so either ID may be present without the
        /// other.
        /// </summary>
        public Nullable<Int32> SiteRightsID
        {
            get
            {
                return this._siteRightsID;
            }
            set
            {
                this._siteRightsID = value;
            }
        }

        public String ExceptionMessage
        {
            get
            {
                return this._exceptionMessage;
            }
            set
            {
                this._exceptionMessage = value;
            }
        }

        public String ExceptionType
        {
            get
            {
                return this._exceptionType;
            }
            set
            {
                this._exceptionType = value;
            }
        }

        /// <summary>
        /// Stored as plain text separately from ExceptionType and ExceptionMessage, so the caller
        /// must fill in all three; nothing here derives them from an exception object.
        /// </summary>
        public String StackTrace
        {
            get
            {
                return this._stackTrace;
            }
            set
            {
                this._stackTrace = value;
            }
        }

        public String CustomMessage
        {
            get
            {
                return this._customMessage;
            }
            set
            {
                this._customMessage = value;
            }
        }

        public String UserMessage
        {
            get
            {
                return this._userMessage;
            }
            set
            {
                this._userMessage = value;
            }
        }

        public String Plugin
        {
            get
            {
                return this._plugin;
            }
            set
            {
                this._plugin = value;
            }
        }

        public String PluginVersion
        {
            get
            {
                return this._pluginVersion;
            }
            set
            {
                this._pluginVersion = value;
            }
        }

        /// <summary>
        /// Defaults to false, so an entry is non-critical unless a caller sets it.
        /// </summary>
        public Boolean IsCritical
        {
            get
            {
                return this._isCritical;
            }
            set
            {
                this._isCritical = value;
            }
        }
    }
}
#pragma warning restore CS1591
