/*
 * Lists active permissions, creates new ones and checks whether a permission code is already
 * taken. Creating takes two saves: the permission row is saved first so that its generated
 * PermissionID can be copied into a new A_UserPermission row.
 */
using System.Collections.Generic;
using System.Linq;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using System;
using System.Data.SqlClient;
using System.Data;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Business
{
    public class PermissionsBLL : IXSAVIOBaseBLL, IPermissionsBLL
    {
        public PermissionsBLL(string LabID) : base(LabID)
        {
        }

        public List<A_Permission> GetAllPermissions()
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                // Only rows with isAcive set to true are returned.
                var PermissionsList = DB.A_Permissions.Where(p => p.isAcive == true).ToList();
                return PermissionsList;
            }
        }

        public async Task<AddPermissionsResponse> AddingNewPermission(AddPermissionsRequest model)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                var PermissionObj = new A_Permission
                {
                    PermissionCode = model.PermissionCode,
                    isAcive = true,
                    PermissionDetails = model.PermissionDetails,
                    PermissionName = model.PermissionName,
                };
                DB.A_Permissions.Add(PermissionObj);

                // This save fills in PermissionObj.PermissionID, which the next statement reads,
                // so the two saves must stay in this order.
                await DB.SaveChangesAsync();
                // Links the new permission to UserID 0.
                DB.A_UserPermissions.Add(new A_UserPermission()
                {
                    PermissionID = PermissionObj.PermissionID,
                    UserID = 0,
                });
                // The status reflects only this second save; by then the permission row is already
                // committed.
                return await DB.SaveChangesAsync() > 0 ? new AddPermissionsResponse("success") : new AddPermissionsResponse("faild");
            }
        }

        public async Task<CheckPermissionCodeExistResponse> CheckPermissionCodeExist(CheckPermissionCodeExistRequest model)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                // True when any permission already uses this code, whether it is active or not.
                var data = await DB.A_Permissions.AnyAsync(x => x.PermissionCode == model.PermissionCode);
                 
                return new CheckPermissionCodeExistResponse(data);
            }
        }
    }
}
