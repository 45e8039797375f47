/*
 * Maps the ClinicSkeltonAnswerss table, whose name differs from the class name, by its int key
 * ClinicSkeltonAnswersID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("ClinicSkeltonAnswerss")]
    public class ClinicSkeltonAnswers
    {
        [Key]
        public int ClinicSkeltonAnswersID { get; set; }
    }
}
