/*
 * Carries a message that the global error middleware answers with HTTP 400.
 */
namespace IXSAVIO.Helper.ErrorManagement.Exceptions;

public class BadRequestException : Exception
{
    public BadRequestException(string message) : base(message)
    {
    }
}
