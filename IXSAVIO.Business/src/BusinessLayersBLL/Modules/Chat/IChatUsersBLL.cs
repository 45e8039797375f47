/*
 * Declares one asynchronous call that takes a list of integer ids and returns chat user result
 * rows.
 */
using IXSAVIO.Model.Model;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Chat
{
    public interface IChatUsersBLL
    {
        Task<List<KHA_GetAllUsersForChat_Result>> GetAllChatUsers(List<int> onlineusers);
    }
}
