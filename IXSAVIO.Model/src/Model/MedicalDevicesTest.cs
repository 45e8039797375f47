/*
 * Entity linking a medical device id to a test code, keyed on that pair, with a separate integer
 * that the database numbers on insert.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    public class MedicalDevicesTest
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]

        public int MedicalDevicesTestsID { get; set; }

        /// <summary>
        /// First part of the composite key, with TestCode second; the caller sets both values, so
        /// one pair can appear only once.
        /// </summary>
        [Key, Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int MedicalDevicesID {  get; set; }

        [Key, Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int TestCode {  get; set; }
    }
}
