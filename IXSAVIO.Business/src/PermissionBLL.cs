/*
 * Reads and changes users, permissions and user-permission links through MELMEBEXContext, opening
 * a new context on conString for each call. The login methods turn database rows into a dictionary
 * of fixed keys plus one true entry per permission code. Callers tell outcomes apart by which keys
 * are present: an empty dictionary, "Error_Password" or "Error_Domain". Write methods return
 * object values: the saved entity or a save count on success, 0 when the database rejects a
 * duplicate key, and -1 on any other failure. DeleteUser deactivates a user rather than removing
 * the row.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using IXSAVIO.Model.ViewModel.Modules.Secuirty;
using IXSAVIO.Logger;

namespace IXSAVIO.Business
{
    public class PermissionBLL : IXSAVIOBaseBLL
    {
        public PermissionBLL(string MyLabID) : base(MyLabID) { }
        public List<A_Permission> GetAllPermissions()
        {
            using (var con = new MELMEBEXContext(conString))
            {
                return con.A_Permissions.Where(p => p.isAcive == true).ToList();

            }

        }
        public List<user> GetAllUsers()
        {
            using (var con = new MELMEBEXContext(conString))
            {
                return con.users.Where(u => u.Active == true).ToList();

            }

        }
        /// <summary>
        /// Counts every user row, inactive ones included, unlike GetAllUsers, which filters on
        /// Active.
        /// </summary>
        public int GetAllUsersCount()
        {
            using (var con = new MELMEBEXContext(conString))
            {
                return con.users.Count();

            }

        }
        public List<TConfig> GetAllTelegramUsers()
        {
            using (var con = new MELMEBEXContext(conString))
            {
                return con.TConfigs.Where(x => x.TUserID != 0).ToList();

            }

        }
        /// <summary>
        /// A TConfigObj key has three outcomes. A row linked to a nonzero TUserID is returned as
        /// is. A known but unlinked row yields a fresh TConfig with Param3 "0". An unknown key is
        /// stored as a new unlinked row and yields Param3 "-1", so a second call with that key
        /// returns "0".
        /// </summary>
        public TConfig AccessByTelegram(string TelegramObject)
        {
            using (var con = new MELMEBEXContext(conString))
            {
                TConfig check = con.TConfigs.Where(x => x.TConfigObj == TelegramObject).FirstOrDefault();
                if (check != null)
                {


                    if (check.TUserID != null && check.TUserID != 0)
                    {
                        return check;
                    }
                    else
                    {
                        return new TConfig
                        {
                            Param3 = "0"
                        };
                    }
                }
                else
                {
                    con.TConfigs.Add(new TConfig { TConfigObj = TelegramObject });
                    con.SaveChanges();
                    return new TConfig
                    {
                        Param3 = "-1"
                    };
                }
            }

        }
        public Dictionary<string, object> LoginWithPermission(LoginRequest model, string domain)
        {

           
            // Succeeds only when the domain appears as a key in the login result, for instance as
            // a granted permission code; IsDesktop is then added from the request. An empty result
            // means the credentials were rejected and is returned empty. A failed domain check
            // replaces everything with a lone "Error_Domain" entry.
            Dictionary<string, object> rslt = LoginWithPermission(model.username , model.password);
            if (rslt.Count > 0)
            {
                if (rslt.TryGetValue(domain, out var value))
                {
                    rslt.Add("IsDesktop", model.IsDesktop);
                    return rslt;
                }
                else
                {
                    rslt = new Dictionary<string, object>();
                    rslt.Add("Error_Domain", 0);
                    return rslt;
                }
            }
            else
            {
                rslt = new Dictionary<string, object>();
                return rslt;
            }
        }
        public Dictionary<string,object> LoginWithPermission(string username, string password)
        {

            using (var con = new MELMEBEXContext(conString))
            {
                Dictionary<string, object> rslt = new Dictionary<string, object>();

                // Each Key/Value row with Key "Permission" adds its Value as a key set to true;
                // any other row adds Key mapped to Value. No rows gives an empty dictionary, and a
                // repeated key makes Dictionary.Add throw ArgumentException.
                var sqlrslt =  con.LoginWithPermission(username, password).ToList();

                for (int i = 0; i < sqlrslt.Count; i++)
                {
                    if (sqlrslt[i].Key == "Permission")
                    {
                        rslt.Add(sqlrslt[i].Value, true);
                    }
                    else
                    {
                        rslt.Add(sqlrslt[i].Key, sqlrslt[i].Value);
                    }
                }

                return rslt;
            }
        }

        #region OldUserLogin
        public Dictionary<string, object> UserLoginWithPermission(string username, string password)
        {
            IXSAVIOLogger.LogError($"Start Login with user : {username} ");

            using (var con = new MELMEBEXContext(conString))
            {
                Dictionary<string, object> rslt = new Dictionary<string, object>();

                // Three failures all return a lone "Error_Password" entry: an empty or "NULL"
                // connection string, no user with this name and password, and no permission rows.
                // Otherwise the first row supplies userid and userfname, and the branch and drawer
                // ids come from the user row as strings.
                if(string.IsNullOrEmpty(conString) || conString == "NULL")
                {
                    rslt.Add("Error_Password", 0);
                    return rslt;
                }

                var user = con.users.FirstOrDefault(x => x.username == username && x.userpass == password);
                if (user == null || user.userpass != password)
                {
                    rslt.Add("Error_Password", 0);
                    return rslt;
                }

                var sqlrslt = con.KO_UserLoginWithPermission(username, password).ToList();
                if (sqlrslt.Count == 0)
                {
                    rslt.Add("Error_Password", 0);
                    return rslt;
                }
                rslt.Add("userid", sqlrslt[0].UserId);
                rslt.Add("userfname", sqlrslt[0].Userfname);

               // Id 7 gives "/7.png".
               rslt.Add("PhotoPath", "/"+ sqlrslt[0].UserId.ToString() + ".png");
                
                rslt.Add("LastBranchID", user.LastBranchID.ToString() );
                rslt.Add("LastDrawerID", user.LastDrawerID.ToString() );

                // Permission codes share the dictionary with the fixed keys, so a code equal to
                // one of them, or repeated, makes Add throw.
                for (int i = 0; i < sqlrslt.Count; i++)
                { 
                        rslt.Add(sqlrslt[i].PermissionCode, true);
                }

                return rslt;
            }
        }

        public List<string> UserPermissions(string UserName)
        {
            using (var con = new MELMEBEXContext(conString))
            {
                var user = con.users.FirstOrDefault(x => x.username == UserName);
                // Calls the login permission query with the stored name and password. A user
                // without permission rows gets the single entry "NONE", not an empty list.
                var sqlrslt = con.KO_UserLoginWithPermission(user.username, user.userpass).ToList();
                if (sqlrslt.Count == 0)
                {
                    return new List<string>() {"NONE"};
                }

                List<string> list = new List<string>();


                for (int i = 0; i < sqlrslt.Count; i++)
                {
                    list.Add(sqlrslt[i].PermissionCode);
                }

                return list;
            }
        }

        public Dictionary<string, object> UserPermissions(int userid)
        {
            using (var con = new MELMEBEXContext(conString))
            {
                Dictionary<string, object> rslt = new Dictionary<string, object>();

                var user = con.users.FirstOrDefault(x => x.userid == userid);
                // Builds the same dictionary as UserLoginWithPermission from the stored
                // credentials, so no password from input is checked.
                var sqlrslt = con.KO_UserLoginWithPermission(user.username, user.userpass).ToList();
                if (sqlrslt.Count == 0)
                {
                    rslt.Add("Error_Password", 0);
                    return rslt;
                }
                rslt.Add("userid", sqlrslt[0].UserId);
                rslt.Add("userfname", sqlrslt[0].Userfname);

                rslt.Add("PhotoPath", "/" + sqlrslt[0].UserId.ToString() + ".png");

                rslt.Add("LastBranchID", user.LastBranchID.ToString());
                rslt.Add("LastDrawerID", user.LastDrawerID.ToString());

                for (int i = 0; i < sqlrslt.Count; i++)
                {
                    rslt.Add(sqlrslt[i].PermissionCode, true);
                }

                return rslt;
            }
        }
        #endregion
        #region UserPermissions
        /// <summary>
        /// Inserts only ids not already linked to the user, and Except also drops repeats: existing
        /// {1, 2} with input [2, 3, 3] inserts just 3. Returns the inserted rows, or a message
        /// string when nothing is new, so callers must test the returned type.
        /// </summary>
        public


        object AddPermissionsOnUser(List<int> permissionids, int userid)
        {
            using (var con = new MELMEBEXContext(conString))
            {
                var userPermissionIds = con.A_UserPermissions.Where(h=> h.UserID == userid ).Select(g => g.PermissionID).ToList();
                var permissiontoinsert = permissionids.Except(userPermissionIds).ToList();

                if (permissiontoinsert.Count > 0)
                {
                    List<A_UserPermission> permission = new List<A_UserPermission>();


                    for (int i = 0; i < permissiontoinsert.Count; i++)
                    {
                        permission.Add(
                            new A_UserPermission()
                            {
                                PermissionID = permissiontoinsert[i],
                                UserID = userid
                            }
                            );
                    }

                    con.A_UserPermissions.AddRange(permission);
                    con.SaveChanges();
                    return permission;
                }

                return "All Permissions You Add are already exist for this user";
            }
        }

        public object DeleteUserPermission(int userid, int permissionid)
        {
            using (var con = new MELMEBEXContext(conString))
            {
                var permissionToDelete = con.A_UserPermissions.Where(x => x.UserID == userid && x.PermissionID == permissionid).FirstOrDefault();

                // Returns 0 when no link matches, otherwise the SaveChanges count, normally 1.
                if (permissionToDelete == null)
                {
                    return 0;
                }

                con.A_UserPermissions.Remove(permissionToDelete);

                try
                {
                    return con.SaveChanges();
                }
                catch (Microsoft.EntityFrameworkCore.DbUpdateException ex)
                {
                    var sqlError = ex.InnerException as Microsoft.Data.SqlClient.SqlException;
                    // SQL Server errors 2627 and 2601 are unique-constraint and unique-index
                    // violations. They map to 0, and any other database failure maps to -1.
                    if (sqlError != null && (sqlError.Number == 2627 || sqlError.Number == 2601))
                        return 0;
                    else
                        return -1;
                }
                catch (Exception ex)
                {
                    return -1;
                }
            }
        }

        public object AddUserPermission(int userid, int permissionid)
        {
            using (var con = new MELMEBEXContext(conString))
            {
                A_UserPermission p = new A_UserPermission()
                {
                    UserID = userid,
                    PermissionID = permissionid
                };
                // Adds the link without checking for it first and leaves duplicate detection to
                // the database: 1 on success, 0 on a duplicate-key rejection, -1 otherwise.
                con.A_UserPermissions.Add(p);
                try
                {
                    return con.SaveChanges();
                }
               catch (Microsoft.EntityFrameworkCore.DbUpdateException ex)
                {
                    var sqlError = ex.InnerException as Microsoft.Data.SqlClient.SqlException;
                    if (sqlError != null && (sqlError.Number == 2627 || sqlError.Number == 2601))
                        return 0;
                    else
                        return -1;
                }
                catch (Exception ex)
                {
                    return -1;
                }
            }
        }

        public List<KO_GetAllUserPermissions_Result> GetAllUserPermissions(int userid)
        {
            using (var con = new MELMEBEXContext(conString))
            {
                return con.KO_GetAllUserPermissions(userid).ToList();
            }
        }
        #endregion
        #region Users_Permissions
        public object AddingNewUser(user model)
        {
            // New users get fixed defaults: MaxDisc 100, add, modify, delete and print rights on,
            // USERS and CONFIG off, branch and drawer 1, and active. A userid of 0 inserts this
            // object. Any other id updates only the listed columns of the stored row, copied by
            // matching property names from the anonymous object, so the defaults never reach
            // existing users.
            int MaxDisc = 100;
            using (var con = new MELMEBEXContext(conString))
            {
                int useridentity = 0;
                user user = new user
                {
                    MaxDisc = MaxDisc,
                    PriceList = 0,
                    boxcode = 1,
                    AADD = true,
                    Amodify = true,
                    Adelete = true,
                    Aprint = true,
                    minPay = 00,
                    paymodify = false,
                    USERS = false,
                    CONFIG = false,
                    PC = null,
                    created_by = model.created_by,
                    created_at = model.created_at,
                    modify_by = model.modify_by,
                    modify_at = model.modify_at,
                    rec = model.rec,
                    PART = model.PART,
                    userfname = model.userfname,
                    username = model.username,
                    userpass = model.userpass,
                    Active = true,
                    LastBranchID=1,
                    LastDrawerID = 1
                };
                if (model.userid == 0)
                {
                    //Identity column
                    con.users.Add(user);

                }
                else
                {
                    useridentity = model.userid;
                    var stored = con.users.Find(useridentity);
                    con.Entry(stored).CurrentValues.SetValues(new { user.created_by, user.created_at, user.modify_by, user.modify_at, user.rec, user.PART, user.userfname, user.username, user.userpass });
                    user = stored;
                }

                // For an insert this leaves the key at 0 so the identity column supplies it. For
                // an update it re-sets the row's own id.
                user.userid = useridentity;

                try
                {
                    con.SaveChanges();
                    return user;
                }
                catch (Microsoft.EntityFrameworkCore.DbUpdateException ex)
                {
                    var sqlError = ex.InnerException as Microsoft.Data.SqlClient.SqlException;
                    if (sqlError != null && (sqlError.Number == 2627 || sqlError.Number == 2601))
                        return 0;
                    else
                        return -1;
                }
                catch (Exception ex)
                {
                    return -1;
                }
            }
        }



        public object DeleteUser(int userid)
        {
            using (var con = new MELMEBEXContext(conString))
            {
                // Single throws when no user has this id, before the try block, so the exception
                // reaches the caller.
                var user = con.users.Where(u => u.userid == userid).Single();
                user.Active = false;

                var permissions = con.A_UserPermissions.Where(x => x.UserID == userid).ToList();
                con.A_UserPermissions.RemoveRange(permissions);

                // Deactivation and removal of all the user's permission links go through one
                // SaveChanges, so they are saved together or not at all.
                con.users.Update(user);
                try
                {
                    con.SaveChanges();
                    return user;
                }
                catch (Microsoft.EntityFrameworkCore.DbUpdateException ex)
                {
                    var sqlError = ex.InnerException as Microsoft.Data.SqlClient.SqlException;
                    if (sqlError != null && (sqlError.Number == 2627 || sqlError.Number == 2601))
                        return 0;
                    else
                        return -1;
                }
                catch (Exception ex)
                {
                    return -1;
                }
            }
        }
        #endregion
    }
}
