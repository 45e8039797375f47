/*
 * Presents users as GetAllUsersResponse objects. It offers all active users, users matched by
 * first name, and a rename that writes UserNameEn and copies UserNameAr into userfname.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace IXSAVIO.Business
{
    public class UserBLL : IXSAVIOBaseBLL, IUserBLL
    {
        public UserBLL(string LabID) : base(LabID)
        {
        }

        public List<GetAllUsersResponse> GetAllUsers()
        {

            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                // Only rows with Active set to true are included, and ToResponse maps each one.
                return DB.users.Where(u => u.Active == true).Select(u => ToResponse(u)).ToList();
            }

        }

        /// <summary>
        /// Delegates the name search to AccountBLL for the same lab. Those users carry only userid
        /// and userfname, so UserName and UserNameEn keep their default values.
        /// </summary>
        public List<GetAllUsersResponse> GetUsersByName(string UserName) => new AccountBLL(BaseLabID).GetUsersByName(UserName).Select(ToResponse).ToList();

        public async Task<ResultResponse> UpdateUserName(UpdateUserNameRequest model)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                var user = DB.users.Find(model.UserId);
                if (user != null)
                {
                    user.UserNameEn = model.UserNameEn;
                    user.userfname = model.UserNameAr;
                }
                // An unknown UserId leaves nothing to save, so Failed is returned. Failed is also
                // returned when both names already match the stored values.
                return await DB.SaveChangesAsync() > 0 ? new ResultResponse(ResultResponseEnum.Success) : new ResultResponse(ResultResponseEnum.Failed);
            }
        }

        private static GetAllUsersResponse ToResponse(user u) => new GetAllUsersResponse { UserId = u.userid, UserName = u.username, UserNameAr = u.userfname, UserNameEn = u.UserNameEn };
    }
}
