/*
 * Exception type that passes its message, and optionally an inner exception, straight to the base
 * Exception.
 */
using GarteVex.DataContext.Context;

namespace GarteVex.Api.Controllers.Core
{
    public class EstoqueException : Exception
    {
        public EstoqueException(string message) : base(message) { }
        public EstoqueException(string message, Exception innerException) : base(message, innerException) { }
    }
}
