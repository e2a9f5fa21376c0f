/*
 * Result of a validation: general error and warning lists, one overall error, and per-file errors,
 * warnings and server errors as pairs of file GUID and text.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class ValidationResult
    {
        public List<string> Errors { get; set; }
        public List<string> Warnings { get; set; }
        public string OverAllError { get; set; }
        public List<KeyValueStringString> FileGuidToError { get; set; }
        public List<KeyValueStringString> FileGuidToWarnings { get; set; }
        public List<KeyValueStringString> FileGuidServerError { get; set; }
    }
}
