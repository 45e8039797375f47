/*
 * Carries a message that the global error middleware answers with HTTP 404.
 */
namespace IXSAVIO.Helper.ErrorManagement.Exceptions;

public class NotFoundException : Exception
{
    public NotFoundException(string message) : base(message)
    {
    }
}
