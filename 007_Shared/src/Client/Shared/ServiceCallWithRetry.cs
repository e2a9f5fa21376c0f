using System;
using System.Collections.Generic;
using System.Xml.Linq;
using static CalbedexShared.RPC.BaseClient;
using Calbedex.Plugins.Core.Client.Shared.Exceptions;

namespace Calbedex.Plugins.Core.Client.Shared
{
    public static class ServiceCallWithRetry
    {
        /// <param name="serviceCall">XML request to be submitted to the cloud API.</param>
        /// <param name="retryAttempts">Number of retries after the first failure. Recommend value 2. </param>
        /// <returns>The XML response of the service call.</returns>
        public static XElement WrapXmlRequest(Func<XElement> serviceCall, int retryAttempts = 2)
        {
            bool BadRequestPredicate(Exception e) => e is ServerException;

            bool NetworkPredicate(Exception e) => e is ProtocolException || e is NetworkException;

            return WrapCallWithRetry(serviceCall, NetworkPredicate, BadRequestPredicate, retryAttempts);
        }

        public static Response WrapCallWithRetry<Response>(Func<Response> serviceCall,
            Predicate<Exception> continueRetryPredicate, Predicate<Exception> stopRetryPredicate,
            int retryAttempts = 2)
        {
            try
            {
                return serviceCall();
            }
            // in this implementation, the inner parens contain the exception type, and the outer parens contain the predicate check function that will evaluate the caught exception
            catch (Exception firstException) when (continueRetryPredicate(firstException))
            {
                if (retryAttempts < 1) throw;
                var exceptions = new List<Exception>() {firstException};

                for (var i = 0; i < retryAttempts; i++)
                {
                    try
                    {
                        return serviceCall();
                    }
                    catch (Exception retryException) when (continueRetryPredicate(retryException))
                    {
                        exceptions.Add(retryException);
                    }
                    catch (Exception finalException) when (stopRetryPredicate(finalException))
                    {
                        throw;
                    }
                }

                throw new AggregatedConnectionErrorsException(exceptions);
            }
        }
    }
}
