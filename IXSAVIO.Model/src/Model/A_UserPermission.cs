/*
 * Row of the UserPermissions table that pairs a user id with a permission id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("UserPermissions")]
    public class A_UserPermission
    {
        public int UserID { get; set; }
        public int PermissionID { get; set; }
    }
}
