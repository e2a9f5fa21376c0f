using System;

internal static class ExceptionFilters
{
    internal static bool IsServiceFailure(Exception e)
    {
        return e is RemoteXmlClient.ValidationException2;
    }

    /// <summary>
    /// Runs the call and runs it again, up to retries more times, when it failed on the way to the service
    /// (a network or time-out failure); other failures and the last one are passed on.
    /// </summary>
    internal static T Retry<T>(Func<T> call, int retries)
    {
        for (int attempt = 0; ; attempt++)
        {
            try
            {
                return call();
            }
            catch (Exception e) when (attempt < retries && IsTransient(e))
            {
                Logger.LogWarning("Request failed, trying again: " + e.Message, null);
            }
        }
    }

    private static bool IsTransient(Exception e)
    {
        return e is System.Net.WebException || e is TimeoutException || e is System.IO.IOException;
    }

    internal static bool IsUserFacingError(Exception e)
    {
        return e is RemoteXmlClient.OperationCanceled
            || e is RemoteXmlClient.ClientException;
    }
}
