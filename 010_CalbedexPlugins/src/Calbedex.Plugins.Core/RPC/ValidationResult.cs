/*
 * Returns validation outcomes: general errors and warnings as string lists, one overall error
 * string, and three lists of KeyValueStringString named for pairing a file GUID with an error, a
 * warning or a server error.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
  public class ValidationResult
  {
    List<string> _errors;
    List<string> _warnings;
    string _overAllError;
    List<KeyValueStringString> _fileGUIDToError;
    List<KeyValueStringString> _fileGUIDToWarnings;
    List<KeyValueStringString> _fileGUIDServerError;

    public List<string> errors { get => _errors; set => _errors = value; }
    public List<string> warnings { get => _warnings; set => _warnings = value; }
    /// <summary>
    /// Unlike errors and warnings, this member and the three below carry IsRequired = false, so
    /// serialized data may omit them, and they then stay null.
    /// </summary>
    [DataMember(IsRequired = false)]
    public string overAllError { get => _overAllError; set => _overAllError = value; }
    [DataMember(IsRequired = false)]
    public List<KeyValueStringString> fileGUIDToError { get => _fileGUIDToError; set => _fileGUIDToError = value; }
    [DataMember(IsRequired = false)]
    public List<KeyValueStringString> fileGUIDToWarnings { get => _fileGUIDToWarnings; set => _fileGUIDToWarnings = value; }
    [DataMember(IsRequired = false)]
    public List<KeyValueStringString> fileGUIDServerError { get => _fileGUIDServerError; set => _fileGUIDServerError = value; }
  }
}
