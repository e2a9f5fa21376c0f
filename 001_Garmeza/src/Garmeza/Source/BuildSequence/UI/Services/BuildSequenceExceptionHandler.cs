using System;

internal static class ExceptionFilters
{
    internal static bool IsServiceFailure(Exception e)
    {
        return e is RemoteXmlClient.ValidationException2;
    }

    internal static bool IsUserFacingError(Exception e)
    {
        return e is RemoteXmlClient.OperationCanceled
            || e is RemoteXmlClient.ClientException;
    }
}
