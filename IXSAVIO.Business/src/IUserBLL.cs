/*
 * Declares user calls: listing all users, listing users by name, and asynchronously updating a
 * user name.
 */
using IXSAVIO.Model.Model;
using System.Collections.Generic;
using System.Threading.Tasks;
using IXSAVIO.Model.ViewModel.Requests;

namespace IXSAVIO.Business
{
    public interface IUserBLL
    {

        List<GetAllUsersResponse> GetAllUsers();
        List<GetAllUsersResponse> GetUsersByName(string UserName);
        Task<ResultResponse> UpdateUserName(UpdateUserNameRequest model);

    }
}
