/*
 * Maps the DynamicForms table, exposing only its int primary key DynamicFormID to Entity
 * Framework.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("DynamicForms")]
    public class DynamicForm
    {
        [Key]
        public int DynamicFormID { get; set; }
    }
}
