/*
 * Carries a message that the global error middleware answers with HTTP 401.
 */
namespace IXSAVIO.Helper.ErrorManagement.Exceptions;

public class KeyNotFoundException : Exception
{
    public KeyNotFoundException(string message) : base(message)  
    {  

    }  
}
