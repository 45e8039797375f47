/*
 * Maps the Drawer table, exposing only its int primary key DrawerID to Entity Framework.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("Drawer")]
    public class Drawer
    {
        [Key]
        public int DrawerID { get; set; }
    }
}
