/*
 * Data holder for one error report. It carries the exception's message, type and stack trace
 * alongside two free-text messages, the plugin name and version, optional project and site rights
 * IDs, and a critical flag. Every member is a plain get/set over a private field with no
 * validation or formatting, so whatever builds an entry decides which fields are filled.
 */
#pragma warning disable CS1591

namespace PluginCore.RPC
{
    using System;

    public class PririLorErrorLogEntry
    {
        private String lmb;

        /// <summary>
        /// ProjectID and SiteRightsID are nullable so an entry can leave them unset, and null stays
        /// distinct from 0.
        /// </summary>
        private Nullable<Int32> lmc;

        private Nullable<Int32> lmd;

        private String lme;

        private String lmf;

        private String lmg;

        private String lmh;

        private String lmi;

        private String lmj;

        private String lmk;

        /// <summary>
        /// IsCritical defaults to false, so an entry counts as non-critical unless a caller sets
        /// it.
        /// </summary>
        private Boolean lml;

        /// <summary>
        /// Unlike the other properties, this name starts lower-case. Anything that maps members by
        /// exact name sees it with this casing.
        /// </summary>
        public String errorTrackingID
        {
            get
            {
                return this.lmb;
            }
            set
            {
                this.lmb = value;
            }
        }

        public Nullable<Int32> ProjectID
        {
            get
            {
                return this.lmc;
            }
            set
            {
                this.lmc = value;
            }
        }

        public Nullable<Int32> SiteRightsID
        {
            get
            {
                return this.lmd;
            }
            set
            {
                this.lmd = value;
            }
        }

        public String ExceptionMessage
        {
            get
            {
                return this.lme;
            }
            set
            {
                this.lme = value;
            }
        }

        public String ExceptionType
        {
            get
            {
                return this.lmf;
            }
            set
            {
                this.lmf = value;
            }
        }

        public String StackTrace
        {
            get
            {
                return this.lmg;
            }
            set
            {
                this.lmg = value;
            }
        }

        /// <summary>
        /// CustomMessage and UserMessage are stored independently of ExceptionMessage, and nothing
        /// here copies one into another.
        /// </summary>
        public String CustomMessage
        {
            get
            {
                return this.lmh;
            }
            set
            {
                this.lmh = value;
            }
        }

        public String UserMessage
        {
            get
            {
                return this.lmi;
            }
            set
            {
                this.lmi = value;
            }
        }

        public String Plugin
        {
            get
            {
                return this.lmj;
            }
            set
            {
                this.lmj = value;
            }
        }

        public String PluginVersion
        {
            get
            {
                return this.lmk;
            }
            set
            {
                this.lmk = value;
            }
        }

        public Boolean IsCritical
        {
            get
            {
                return this.lml;
            }
            set
            {
                this.lml = value;
            }
        }
    }
}
#pragma warning restore CS1591
