// Stand-in for the Tekla Structures Open API (core namespace Tekla.Structures), not Tekla's code.
using System;
using System.Collections.Generic;

namespace Tekla.Structures
{
    /// <summary>Identifies an object in the model by a number and a GUID.</summary>
    public class Identifier
    {
        public Identifier()
        {
            GUID = Guid.Empty;
        }

        public Identifier(int id)
        {
            ID = id;
            GUID = Guid.Empty;
        }

        public Identifier(Guid guid)
        {
            GUID = guid;
        }

        public Identifier(string guid)
        {
            Guid parsed;
            GUID = Guid.TryParse(guid, out parsed) ? parsed : Guid.Empty;
        }

        public int ID { get; set; }

        public Guid GUID { get; set; }

        public bool IsValid()
        {
            return ID > 0 || GUID != Guid.Empty;
        }

        public override bool Equals(object obj)
        {
            Identifier other = obj as Identifier;
            return other != null && ID == other.ID && GUID == other.GUID;
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode() ^ GUID.GetHashCode();
        }

        public override string ToString()
        {
            return ID.ToString();
        }
    }

    public enum TeklaStructuresDatabaseTypeEnum
    {
        UNKNOWN = 0,
        PART = 1,
        CONNECTION = 2,
        REBAR = 3,
        BOLT = 4,
        WELD = 5,
        ASSEMBLY = 6
    }

    /// <summary>Version texts of the host program.</summary>
    public static class TeklaStructuresInfo
    {
        public static string GetCurrentProgramVersion()
        {
            return "2021.0";
        }

        public static string GetRevisionDate()
        {
            return "2021-03-01";
        }

        public static string GetBuildNumber()
        {
            return "21.0.1";
        }
    }

    /// <summary>Advanced options of the host, kept in memory.</summary>
    public static class TeklaStructuresSettings
    {
        private static readonly Dictionary<string, string> Options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static bool GetAdvancedOption(string variableName, ref string value)
        {
            string found;
            if (variableName != null && Options.TryGetValue(variableName, out found))
            {
                value = found;
                return true;
            }
            value = string.Empty;
            return false;
        }

        /// <summary>Sets an advanced option in the in-memory store (for tests and set-up).</summary>
        public static void SetAdvancedOption(string variableName, string value)
        {
            Options[variableName] = value;
        }
    }
}
