/*
 * Entity for the TestGroup table that links a member Test (TestId) to a group Test (GroupTestId),
 * with an order and an isDeleted flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("TestGroup")]
    public class TestGroup
    {
        /// <summary>
        /// There is no [Key] here, so EF's convention picks TestGroupID as the key because it is
        /// the class name plus Id.
        /// </summary>
        public int TestGroupID { get; set; }
        public bool isDeleted { get; set; }
        public int GroupTestId { get; set; }
        public int TestId { get; set; }
        public int TestOrderInGroup { get; set; }
        public virtual Test Test { get; set; }
        public virtual Test GroupTest { get; set; }
    }
}
