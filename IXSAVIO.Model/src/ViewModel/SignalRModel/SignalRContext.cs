using IXSAVIO.Model.ViewModel.SignalRModel;
using System.Collections.Generic;

namespace IXSAVIO.Model.SignalRModel
{
    /// <summary>
    /// The users connected to the hubs, shared by every hub instance and controller of the process.
    /// </summary>
    public static class SignalRContext
    {
        public static List<ClientUser> clientUserss = new List<ClientUser>();

        /// <summary>
        /// Removes every entry of the given user.
        /// </summary>
        public static void ClearByUserID(string userId)
        {
            lock (clientUserss)
            {
                clientUserss.RemoveAll(x => x.UserId == userId);
            }
        }
    }
}
