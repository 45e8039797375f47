/*
 * Entity for the Permission table, keyed by PermissionID, with an active flag, a code, a name and
 * details.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("Permission")]
    public class A_Permission
    {
        [Key]
        public int PermissionID { get; set; }
        public bool isAcive { get; set; }
        public string PermissionCode { get; set; }
        public string PermissionDetails { get; set; }
        public string PermissionName { get; set; }
    }
}
