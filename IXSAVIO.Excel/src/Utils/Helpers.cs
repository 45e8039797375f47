/*
 * Declares the Helpers class, which has no members.
 */
namespace IXSAVIO.Excel.Utils
{
    public class Helpers
    {
    }
}
