/*
 * Carries a message that the global error middleware answers with HTTP 501.
 */
namespace IXSAVIO.Helper.ErrorManagement.Exceptions;

public class NotImplementedException : Exception
{
    public NotImplementedException(string message) : base(message)
    {
    }
}
