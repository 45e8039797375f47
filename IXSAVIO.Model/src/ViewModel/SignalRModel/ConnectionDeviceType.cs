/*
 * Desktop is 0 and WebApp 1, so an unset value reads Desktop.
 */
namespace IXSAVIO.Model.ViewModel.SignalRModel
{
    public enum ConnectionDeviceType
    {
        Desktop,
        WebApp,
    }
}
