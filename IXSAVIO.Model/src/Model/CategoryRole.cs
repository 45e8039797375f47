/*
 * Maps the CategoryRoles table, exposing only its int primary key CategoryRoleID to Entity
 * Framework.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("CategoryRoles")]
    public class CategoryRole
    {
        [Key]
        public int CategoryRoleID { get; set; }
    }
}
