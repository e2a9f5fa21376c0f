/*
 * Turns a numeric error code and its process, version and state text into the matching
 * GenerationException subtype. The exception carries one formatted message.
 */
using System;

internal static class ErrorFactory
{
    public static GenerationException CreateError(int code, string process, string version, string state) {
        ErrorCode2 errorCode;
        // Enum.TryParse accepts any numeric string that fits the enum's underlying type, even one
        // with no named member. Such codes pass this check and end up at the switch default.
        if (!Enum.TryParse(code.ToString(), out errorCode))
        {
            return null;
        }

        // The message is formatted once, before the switch, with code, process, version and state
        // as arguments 0 to 3.
        var message = String.Format(ResourceStrings.LookupString(-337271218), code, process, version, state);

        switch (errorCode)
        {
            case ErrorCode2.OutOfMemoryException:
                return new GenerationOutOfMemoryException(message);
            case ErrorCode2.FaultyOrNoTextureMesh:
                return new DefaultLabelHolder(message);
            case ErrorCode2.MissingDll:
                return new MissingDllException(message);
            case ErrorCode2.ExportAborted:
                return new KeyHolder(message);
            case ErrorCode2.Timeout:
                return new Defaults(message);
            case ErrorCode2.AccessViolation:
                return new ConfigKeys(message);
            case ErrorCode2.PasswordProtection:
                return new ReportLabels(message);
            case ErrorCode2.AesDescription:
                return new ConstantHolder(message);
            // Parsed codes without a case return null, so callers must check for null.
            default:
                return null;
        }
    }
}
