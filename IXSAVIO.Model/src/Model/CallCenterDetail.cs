/*
 * Maps a CallCenterDetail row that refers by plain int IDs, with no navigation properties, to a
 * CallCenter record and a CallCenterQuestion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("CallCenterDetail")]
    public class CallCenterDetail
    {
        [Key]
        public int CallCenterDetailID { get; set; }
        public int CallCenterQuestionID { get; set; }
        public int CallCenterID { get; set; }
        public string QuestionAnswer { get; set; }
        /// <summary>
        /// Nullable, so an answer can be stored with no level.
        /// </summary>
        public int? QuestionSatisfactionLevel { get; set; }
    }
}
