/*
 * Fetches the users offered for chat by passing the ids of users who are online to a context
 * query. Each call opens and disposes its own context on the lab's connection string.
 */
using IXSAVIO.Model.Model;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Chat
{
    public class ChatUsersBLL : IXSAVIOBaseBLL, IChatUsersBLL
    {
        public ChatUsersBLL(string LabID) : base(LabID)
        {

        }
        public async Task<List<KHA_GetAllUsersForChat_Result>> GetAllChatUsers(List<int> onlineusers)
        {

            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            return await DB.GetAllUsersForChat(onlineusers);

        }
    }
}
