/*
 * Pairs a PermissionGroupID with a PermissionID in the PermissionGroupsDetail table; the class
 * marks neither property with a [Key] attribute.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("PermissionGroupsDetail")]
    public class PermissionGroupsDetail
    {
        public int PermissionGroupID { get; set; }
        public int PermissionID { get; set; }
    }
}
