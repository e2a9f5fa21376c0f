/*
 * Turns a numeric export error code plus source, target and details text into a ConstantsBase
 * result object carrying one formatted message. Returns null when the code cannot be parsed or has
 * no mapped case.
 */
using System;

internal static class ExportErrorFactory
{
	public static ConstantsBase CreateError(int code, string source, string target, string details)
	{
		ExportErrorCode errorCode;
		// Enum.TryParse on a decimal string accepts any integer in range, even one that is not a
		// defined member. Such values fall through to the default branch and give null.
		if (!Enum.TryParse(code.ToString(), out errorCode))
		{
			return null;
		}

		// The looked-up template gets code, source, target and details as format arguments 0 to 3,
		// in that order.
		string message = string.Format(StringTable.Get(-260588467), code, source, target, details);

		switch (errorCode)
		{
			case ExportErrorCode.AccessViolation:
				return new ExportAccessViolationException(message);
			case ExportErrorCode.MissingDll:
				return new MissingDllException(message);
			case ExportErrorCode.ExportAborted:
				return new ExportAbortedException(message);
			case ExportErrorCode.Timeout:
				return new ExportTimeoutException(message);
			case ExportErrorCode.OutOfMemoryException:
				return new ConstantStrings(message);
			case ExportErrorCode.FaultyOrNoTextureMesh:
				return new FaultyTextureMeshException(message);
			case ExportErrorCode.PasswordProtection:
				return new PasswordProtectionException(message);
			case ExportErrorCode.AesDescription:
				return new AesDescriptionException(message);
			default:
				return null;
		}
	}
}
