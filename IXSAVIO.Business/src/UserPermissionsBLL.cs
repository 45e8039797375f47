/*
 * Reads and rewrites the rows that link users to permissions, working from one user's side or from
 * one permission's side. The two read methods pass IDs to database routines on the context and
 * return their rows. The two write methods compare the stored IDs with the requested list, add the
 * missing links, remove the extra ones and commit both in one save. Each call opens its own
 * context from the connection string held by the base class.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Business;

public class UserPermissionsBLL : IXSAVIOBaseBLL, IUserPermissionsBLL
{
    public UserPermissionsBLL(string LabID) : base(LabID)
    {

    }


 
    public List<AK_GetAllPermissionsAndUserGranted_Result> GetAllUserPermissions(int userid, int CurrentUserId )
    { using var DB= new MELMEBEXContext(conString);
       
        var Data = DB.AK_GetAllPermissionsAndUserGranted(userid,CurrentUserId);
        return Data;
    }

    public async Task<AddPermissionsOnUserResponse> AddPermissionsOnUser(AddPermissionsOnUserRequest model)
    {
        using var DB = new MELMEBEXContext(conString);
        var DBUserPermissionsIds = DB.A_UserPermissions.Where(h => h.UserID == model.UserId)
            .Select(g => g.PermissionID).ToList();

        // Except yields distinct IDs, so a request that lists permission 5 twice adds one row, and
        // IDs that are already stored are skipped.
        var AllNewPermissions = model.AllNewUpdatedPermission.Except(DBUserPermissionsIds).Select(c=>new A_UserPermission(){PermissionID=c,UserID=model.UserId}).ToList();

        DB.A_UserPermissions.AddRange(AllNewPermissions);

        // Example: with stored {1,2,3} and requested {2,4}, 4 is added above and 1 and 3 are
        // removed here.
        var AllPermissionsOldToRemove = DBUserPermissionsIds.Except(model.AllNewUpdatedPermission).ToList();
        
        DB.A_UserPermissions.RemoveRange(DB.A_UserPermissions.Where(x=>x.UserID==model.UserId && AllPermissionsOldToRemove.Contains(x.PermissionID)));
        
        // The count covers both adds and removes, so when the requested set equals the stored one
        // nothing changes and the response carries "Failed".
        return await DB.SaveChangesAsync() > 0 ? new AddPermissionsOnUserResponse(
            "Success") : new AddPermissionsOnUserResponse(
            "Failed");
    }
    
        
    public List<KHA_GetAllUsersForPermissionGranted_Result> GetAllPermissionUsers(int PermissionId)
    { using var DB= new MELMEBEXContext(conString);
       
        var Data = DB.KHA_GetAllUsersForPermissionGranted(PermissionId);
        return Data;
    }
    
    public async Task<AddUserOnPermissionsResponse> AddUsersOnPermission(AddUsersOnPermissionRequest model)
    {
        using var DB = new MELMEBEXContext(conString);
        var DBUserPermissionsIds = DB.A_UserPermissions.Where(h => h.PermissionID == model.PermissionId)
            .Select(g => g.UserID).ToList();

        // Mirrors the per-user update with the roles swapped: the permission stays fixed and user
        // IDs are compared instead.
        var AllNewUsers = model.AllNewUpdatedUsers.Except(DBUserPermissionsIds).Select(c=>new A_UserPermission(){UserID=c,PermissionID=model.PermissionId}).ToList();

        DB.A_UserPermissions.AddRange(AllNewUsers);

        var AllUsersOldToRemove = DBUserPermissionsIds.Except(model.AllNewUpdatedUsers).ToList();
        
        DB.A_UserPermissions.RemoveRange(DB.A_UserPermissions.Where(x=>model.PermissionId==x.PermissionID && AllUsersOldToRemove.Contains(x.UserID)));
        
        return await DB.SaveChangesAsync() > 0 ? new AddUserOnPermissionsResponse(
            "Success") : new AddUserOnPermissionsResponse(
            "Failed");
    }
}
