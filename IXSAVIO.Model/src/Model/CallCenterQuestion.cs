/*
 * Maps a CallCenterQuestion row: the question text, its call level by int ID, and six fixed
 * default-answer columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("CallCenterQuestion")]
    public class CallCenterQuestion
    {
        [Key]
        public int CallCenterQuestionID { get; set; }
        public int CallCenterCallLevelID { get; set; }
        public string QuestionBody { get; set; }
        /// <summary>
        /// The answers sit in six numbered columns rather than a child table, so a seventh answer
        /// needs a change to both the schema and this class.
        /// </summary>
        public string QuestionDefaultAnswer1 { get; set; }
        public string QuestionDefaultAnswer2 { get; set; }
        public string QuestionDefaultAnswer3 { get; set; }
        public string QuestionDefaultAnswer4 { get; set; }
        public string QuestionDefaultAnswer5 { get; set; }
        public string QuestionDefaultAnswer6 { get; set; }
    }
}
