/*
 * Maps the PermissionGroups table, exposing only its int primary key PermissionGroupID to Entity
 * Framework.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("PermissionGroups")]
    public class PermissionGroup
    {
        [Key]
        public int PermissionGroupID { get; set; }
    }
}
