/*
 * Lists and inserts PermissionGroup rows through MELMEBEXContext, opening a new context on
 * conString for each call.
 */
using IXSAVIO.Model.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXSAVIO.Business
{
    public class PermissionGroupsBLL : IXSAVIOBaseBLL
    {
        public PermissionGroupsBLL(string MyLabID) : base(MyLabID) { }
        #region PermissionGroups
        public List<PermissionGroup> GetAllPermissionsGroups()
        {
            using (var con = new MELMEBEXContext(conString))
            {
                return con.PermissionGroups.ToList();

            }

        }
        public object AddingNewPermissionGroup(PermissionGroup model)
        {
            using (var connection = new MELMEBEXContext(conString))
            {
              
                    // Adds the given model as a new row and returns that same instance after
                    // saving. A duplicate-key rejection (SQL Server error 2627 or 2601) returns 0,
                    // and any other failure returns -1.
                    connection.PermissionGroups.Add(model);

                try
                {
                    connection.SaveChanges();
                    return model;
                }
                catch (Microsoft.EntityFrameworkCore.DbUpdateException ex)
                {
                    var sqlError = ex.InnerException as Microsoft.Data.SqlClient.SqlException;
                    if (sqlError != null && (sqlError.Number == 2627 || sqlError.Number == 2601))
                        return 0;
                    else
                        return -1;
                }
                catch (Exception)
                {
                    return -1;
                }
            }
        }


        #endregion
    }
}
