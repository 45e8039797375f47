/*
 * Success is 0 and Failed 1, so a default value reads Success.
 */
namespace IXSAVIO.Model.ViewModel.Requests
{
    public enum ResultResponseEnum
    {
        Success,
        Failed,
    }
}
