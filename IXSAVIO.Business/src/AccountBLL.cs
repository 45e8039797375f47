/*
 * Reads and updates user accounts, roles and per-user statistics for one lab's database. Each
 * method opens its own MELMEBEXContext on the connection string the base class resolved from the
 * lab ID. It runs one query or one save, then disposes the context before returning, so no entity
 * stays tracked between calls. Reads return lists or the first match, and writes report their
 * outcome through SaveChanges counts or status strings.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using IXSAVIO.Model.Model;
using System.Linq;
using System.Data.Common;
using IXSAVIO.Model.ViewModel;
using System.Runtime.CompilerServices;
using IXSAVIO.Util;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Business
{
    public class AccountBLL : IXSAVIOBaseBLL
    {

        public AccountBLL(string LabID) : base(LabID)
        {
        }

        /// <summary>
        /// Passes the whole list of numbers to KO_ListOfString and awaits it inside the using
        /// block, so the context is disposed only after the result has arrived.
        /// </summary>
        public async Task<List<ListOfString>> GetAllBranchNAmes(List<int> numbers)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {

                return await DB.KO_ListOfString(numbers);




            }
        }

        public List<KO_GetAllUsers_Result> GetAllUsers()
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                var data = DB.KO_GetAllUsers().ToList();

                return data;

            }


        }

        /// <summary>
        /// A user matches when userfname contains UserName. Each returned user is a new object
        /// carrying only userfname and userid, and its other fields keep their defaults.
        /// UserBLL.GetUsersByName builds its results from this list.
        /// </summary>
        public List<user> GetUsersByName(string UserName)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                var data = (from u in DB.users
                            where (u.userfname.Contains(UserName) || u.userfname.StartsWith(UserName))
                            select new user
                            {
                                userfname = u.userfname,
                                userid = u.userid
                            }).ToList();

                return data;
            }
        }


        public user GetUserById(int UserId)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                var data = DB.users.Where(u => u.userid == UserId).FirstOrDefault();
                return data;
            }
        }


        /// <summary>
        /// Finds the Role through its userid column rather than RoleId, and returns null when no
        /// role has that user.
        /// </summary>
        public Role GetRoleById(int UserId)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                var data = DB.Roles.Where(u => u.userid == UserId).FirstOrDefault();
                return data;
            }
        }



        /// <summary>
        /// The password changes only when a row matches both UserId and oldPassword exactly as
        /// stored. The method returns "success" when exactly one row is saved and "faild"
        /// otherwise, or "somthing wrong" when no row matches, so callers must compare these exact
        /// strings.
        /// </summary>
        public string ChangePassword(int UserId, string oldPassword, string newPassword)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                user user = DB.users.Where(x => x.userid == UserId && x.userpass == oldPassword).FirstOrDefault();

                if (user != null)
                {
                    user.userpass = newPassword;
                    DB.users.Update(user);
                    return DB.SaveChanges() == 1 ? "success" : "faild";
                }
                else
                {
                    return "somthing wrong";
                }


            }
        }

        /// <summary>
        /// Stores the branch and drawer last used by the user and returns the number of rows saved,
        /// which is 0 when both values were already stored.
        /// </summary>
        public int UpdateLastBranchDrawer(int branchID, int drawerID, int UserId)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                var user = DB.users.FirstOrDefault(u => u.userid == UserId);

                user.LastBranchID = branchID;
                user.LastDrawerID = drawerID;

                return DB.SaveChanges();
            }
        }

        /// <summary>
        /// Sets PART to userRole. When no user has UserId, nothing is tracked and SaveChanges
        /// returns 0.
        /// </summary>
        public int ChangeRole(int UserId, int userRole)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                var user = DB.users.Find(UserId);
                if (user != null)
                {
                    user.PART = userRole;
                    DB.users.Update(user);
                }


                return DB.SaveChanges();
            }
        }

        /// <summary>
        /// Inserts or updates by RoleId. The lookup uses AsNoTracking so the existing row is not
        /// tracked, which lets Update attach the passed model without clashing with a tracked
        /// instance. Returns true when at least one row was written.
        /// </summary>
        public bool SaveRolenewObj(Role model)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                var u = DB.Roles.AsNoTracking().FirstOrDefault(r => r.RoleId == model.RoleId);
                if (u != null)
                {
                    DB.Roles.Update(model);
                }
                else
                {
                    DB.Roles.Add(model);
                }
                return DB.SaveChanges() > 0;
            }
        }

        public List<KO_GetUserStatistics_Result> GetUserStatistics(int UserId, DateTime datefrom, DateTime dateTo)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {

                // Materializes the statistics rows for the user and date range before the context
                // is disposed.
                var data = DB.KO_GetUserStatistics(UserId, datefrom, dateTo).ToList();

                return data;

            }

        }

        public List<MR_GetTop20OperationByUserID_Result> GetTopOperation(int UserId, DateTime datefrom, DateTime dateTo)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {

                // Materializes the MR_GetTop20OperationByUserID rows for the user and date range
                // while the context is still open.
                var data = DB.MR_GetTop20OperationByUserID(UserId, datefrom, dateTo).ToList();

                return data;

            }

        }
    }


}
