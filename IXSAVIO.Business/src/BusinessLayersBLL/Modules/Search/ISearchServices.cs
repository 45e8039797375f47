/*
 * Declares search services: a user's recent searches and two asynchronous quick-code calls that
 * return name-to-value dictionaries. It also declares two int enums whose values start at 0 and
 * follow declaration order.
 */
using IXSAVIO.Model.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Search
{
    public interface ISearchServices
    {
        List<AK_GetLastSearchsForUser_Result> GetGetLastSearchsForUser(int userid);
        Task<Dictionary<string, object>> QuickCode(QuicCodeRequest request);
        Task<Dictionary<string, object>> AdvancedQuickCode(QuicCodeRequest request);
    }
    /// <summary>
    /// Values run from ShowDetail as 0 to Whatsapp as 5, so reordering members changes their
    /// numbers.
    /// </summary>
    public enum QuickCodeOperation : int
    {
        ShowDetail,
        Review,
        Deliverd,
        Print,
        OpenFile,
        Whatsapp,
    }
    public enum SearchType : int
    {
        NormalQuickCode,
        CustomerName,
        Doctor,
        Test,
        User
    }
}
