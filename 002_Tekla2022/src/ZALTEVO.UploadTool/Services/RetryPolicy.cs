/*
 * Retries an async API call with exponential backoff and random jitter when it fails with status
 * 429, 503 or 504.
 */
using System;
using System.Threading.Tasks;

internal sealed class RetryHandler
{
    private readonly Random _rng = new Random();
    private int _maxRetries;
    private int _baseDelayMs;

    public RetryHandler(int baseDelayMs = 1000, int maxRetries = 3)
    {
        _maxRetries = maxRetries;
        _baseDelayMs = baseDelayMs;
    }

    public async Task<T> ExecuteWithRetry<T>(Func<Task<T>> action)
    {
        int attempt = 0;
        while (true)
        {
            try
            {
                return await action().ConfigureAwait(false);
            }
            catch (ApiException ex) when (attempt < _maxRetries && IsRetryable(ex))
            {
                attempt++;
                // With the default base of 1000 ms, the waits are about 2, 4 and 8 seconds plus 0
                // to 199 ms, so there are up to four calls in all. Other errors, and a retryable
                // error after the last retry, propagate.
                var delay = TimeSpan.FromMilliseconds(_baseDelayMs * Math.Pow(2, attempt));
                delay = delay + TimeSpan.FromMilliseconds(_rng.Next(0, 200));
                await Task.Delay(delay).ConfigureAwait(false);
            }
        }
    }

    private static bool IsRetryable(ApiException ex)
    {
        int s = ex.GetStatusCode();
        return s == 429 || s == 503 || s == 504;
    }
}
