/*
 * Maps one row of the CBCREF table to an object keyed by a RefID that the caller supplies. After
 * Sex and three age columns, one shape repeats thirty times: two nullable decimals followed by a
 * string of at most 15 characters. Four audit columns close the row, recording who created and
 * last modified it and when.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    /// <summary>
    /// [Table] fixes the table name, so the class can be renamed without moving its data. Each
    /// property name still serves as its column name by convention, because none carries [Column].
    /// </summary>
    [Table("CBCREF")]
    public class CBCREF
    {
        /// <summary>
        /// DatabaseGeneratedOption.None means the database assigns no value. RefID must be set
        /// before insert: an unset one goes in as 0, and two new rows with the same RefID collide
        /// on the key.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int RefID { get; set; }

        /// <summary>
        /// Every column after the key is nullable, so a missing value reads back as null rather
        /// than 0, and code reading these columns must handle null.
        /// </summary>
        public int? Sex { get; set; }

        public decimal? Age1 { get; set; }

        /// <summary>
        /// age2 and ageu are lowercase, unlike Age1. Because the property name is the column name,
        /// changing that case changes the mapped name.
        /// </summary>
        public decimal? age2 { get; set; }

        public int? ageu { get; set; }

        /// <summary>
        /// From H onward the last character of a name marks its place in a group: the two decimals
        /// end in 1 and 2 and the string ends in 3, so H1, H2 and H3 belong together.
        /// </summary>
        public decimal? H1 { get; set; }

        public decimal? H2 { get; set; }

        /// <summary>
        /// StringLength(15) limits the text slot of every group. Validation rejects a longer value,
        /// and schema generation sizes the column to 15.
        /// </summary>
        [StringLength(15)]
        public string? H3 { get; set; }

        public decimal? R1 { get; set; }

        public decimal? R2 { get; set; }

        [StringLength(15)]
        public string? R3 { get; set; }

        public decimal? PC1 { get; set; }

        public decimal? PC2 { get; set; }

        [StringLength(15)]
        public string? PC3 { get; set; }

        public decimal? MC1 { get; set; }

        public decimal? MC2 { get; set; }

        [StringLength(15)]
        public string? MC3 { get; set; }

        public decimal? MCH1 { get; set; }

        public decimal? MCH2 { get; set; }

        [StringLength(15)]
        public string? MCH3 { get; set; }

        public decimal? MCC1 { get; set; }

        public decimal? MCC2 { get; set; }

        [StringLength(15)]
        public string? MCC3 { get; set; }

        public decimal? RT1 { get; set; }

        public decimal? RT2 { get; set; }

        [StringLength(15)]
        public string? RT3 { get; set; }

        public decimal? PLT1 { get; set; }

        public decimal? PLT2 { get; set; }

        [StringLength(15)]
        public string? PLT3 { get; set; }

        public decimal? RD1 { get; set; }

        public decimal? RD2 { get; set; }

        [StringLength(15)]
        public string? RD3 { get; set; }

        public decimal? WB1 { get; set; }

        public decimal? WB2 { get; set; }

        [StringLength(15)]
        public string? WB3 { get; set; }

        public decimal? BL1 { get; set; }

        public decimal? BL2 { get; set; }

        [StringLength(15)]
        public string? BL3 { get; set; }

        public decimal? PR1 { get; set; }

        public decimal? PR2 { get; set; }

        [StringLength(15)]
        public string? PR3 { get; set; }

        public decimal? MY1 { get; set; }

        public decimal? MY2 { get; set; }

        [StringLength(15)]
        public string? MY3 { get; set; }

        public decimal? MT1 { get; set; }

        public decimal? MT2 { get; set; }

        [StringLength(15)]
        public string? MT3 { get; set; }

        public decimal? ST1 { get; set; }

        public decimal? ST2 { get; set; }

        [StringLength(15)]
        public string? ST3 { get; set; }

        public decimal? NE1 { get; set; }

        public decimal? NE2 { get; set; }

        [StringLength(15)]
        public string? NE3 { get; set; }

        public decimal? EO1 { get; set; }

        public decimal? EO2 { get; set; }

        [StringLength(15)]
        public string? EO3 { get; set; }

        public decimal? LY1 { get; set; }

        public decimal? LY2 { get; set; }

        [StringLength(15)]
        public string? LY3 { get; set; }

        public decimal? MN1 { get; set; }

        public decimal? MN2 { get; set; }

        [StringLength(15)]
        public string? MN3 { get; set; }

        /// <summary>
        /// BL21, BL22 and BL23 start a separate group whose prefix is BL2. BL2 on its own is the
        /// second decimal of the BL group above, so only the final digit decides the slot.
        /// </summary>
        public decimal? BL21 { get; set; }

        public decimal? BL22 { get; set; }

        [StringLength(15)]
        public string? BL23 { get; set; }

        public decimal? PR21 { get; set; }

        public decimal? PR22 { get; set; }

        [StringLength(15)]
        public string? PR23 { get; set; }

        public decimal? MY21 { get; set; }

        public decimal? MY22 { get; set; }

        [StringLength(15)]
        public string? MY23 { get; set; }

        public decimal? MT21 { get; set; }

        public decimal? MT22 { get; set; }

        [StringLength(15)]
        public string? MT23 { get; set; }

        public decimal? ST21 { get; set; }

        public decimal? ST22 { get; set; }

        [StringLength(15)]
        public string? ST23 { get; set; }

        public decimal? NE21 { get; set; }

        public decimal? NE22 { get; set; }

        [StringLength(15)]
        public string? NE23 { get; set; }

        public decimal? EO21 { get; set; }

        public decimal? EO22 { get; set; }

        [StringLength(15)]
        public string? EO23 { get; set; }

        public decimal? LY21 { get; set; }

        public decimal? LY22 { get; set; }

        [StringLength(15)]
        public string? LY23 { get; set; }

        public decimal? MN21 { get; set; }

        public decimal? MN22 { get; set; }

        [StringLength(15)]
        public string? MN23 { get; set; }

        /// <summary>
        /// BA and BA2 follow the same pattern, which brings the total to thirty groups from H to
        /// BA2.
        /// </summary>
        public decimal? BA1 { get; set; }

        public decimal? BA2 { get; set; }

        [StringLength(15)]
        public string? BA3 { get; set; }

        public decimal? BA21 { get; set; }

        public decimal? BA22 { get; set; }

        [StringLength(15)]
        public string? BA23 { get; set; }

        /// <summary>
        /// The audit columns pair an int for the user with a DateTime for the moment. All four are
        /// nullable, and this class sets none of them.
        /// </summary>
        public int? CREATED_BY { get; set; }

        public DateTime? CREATED_AT { get; set; }


        public int? MODIFY_BY { get; set; }

        public DateTime? MODIFY_AT { get; set; }
    }
}
