using System;
using System.Collections.Generic;
using System.Linq;

namespace Calbedex.Plugins.Core.Client.Shared.Exceptions
{
    public class AggregatedConnectionErrorsException : Exception
    {
        /// <summary>
        /// Intended to wrap multiple network-related exceptions encountered when attempting to connect to a server.
        /// </summary>
        public IReadOnlyList<Exception> Exceptions { get; set; }

        public AggregatedConnectionErrorsException()
        {
            Exceptions = new List<Exception>();
        }
        
        public AggregatedConnectionErrorsException(List<Exception> exceptions)
        {
            Exceptions = exceptions;
        }

        public AggregatedConnectionErrorsException(Exception exception)
        {
            Exceptions = new List<Exception> {exception};
        }

        public override string ToString() => string.Join(Environment.NewLine, Exceptions.Select(exception => exception.ToString()));

        public override string Message => string.Join(Environment.NewLine, Exceptions.Select(exception => exception.Message));

        /// <summary>
        /// Syntactic sugar short-hand for if you only care about distinct exception messages
        /// </summary>
        public string DistinctMessage => string.Join(Environment.NewLine, Exceptions.Select(e => e.Message).Where(m => !string.IsNullOrWhiteSpace(m)).GroupBy(m => m).Select(g => g.Count() > 1 ? $"{g.Key} ({g.Count()})" : g.Key));
    }
}
