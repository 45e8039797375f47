namespace IXSAVIO.Util.Utils
{
    /// <summary>
    /// The expiry check in front of file opening. Where its limit comes from is not known here, so it
    /// refuses: the callers answer "DLISNOTCORRECTERRORXC9800".
    /// </summary>
    public static class DateLimit
    {
        public static bool isCorrect() => false;
    }
}
