using IXSAVIO.Model.Model;
using System.Collections.Generic;
using System.Linq;

namespace IXSAVIO.Business
{
    public class UserBLL : IXSAVIOBaseBLL
    {
        public UserBLL(string LabID) : base(LabID)
        {
        }

        public List<user> GetAllUsers()
        {

            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                return DB.users.Where(u => u.Active == true).ToList();
            }

        }
    }
}
