/*
 * Carries a message that the global error middleware answers with HTTP 401.
 */
namespace IXSAVIO.Helper.ErrorManagement.Exceptions;

public class UnauthorizedAccessException : Exception
{
    public UnauthorizedAccessException(string message) : base(message)
    {
    }
}
