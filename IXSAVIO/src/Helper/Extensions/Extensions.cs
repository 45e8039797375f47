/*
 * Formats dates as 24-hour "yyyy-MM-dd HH:mm:ss" text with no time zone. The nullable overload
 * returns null for null.
 */
namespace IXSAVIO.Helper.Extensions;

public static class Extensions
{
    public static string DateToString(this DateTime dateTime)
    {
        return dateTime.ToString("yyyy-MM-dd HH:mm:ss");
    }
    public static string DateToString(this DateTime? dateTime)
    {
        return dateTime?.ToString("yyyy-MM-dd HH:mm:ss");
    }
    
}
