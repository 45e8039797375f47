/*
 * Entity for the PatientResultTestConfiguration table describing how one test code's result is
 * laid out and reported. It holds report names and titles, placement within a parent report, a
 * unit, and for each of thirty positions a title, a default, a TestNormal text and a unit, plus
 * titles for three comments. The thirty positions and three comment titles match in count
 * PatientResult's R1 to R30 slots and Comment1 to Comment3, and PatientResult also carries a
 * TestCode. Only the id and TestCode are non-nullable.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("PatientResultTestConfiguration")]
    public class PatientResultTestConfiguration
    {
        /// <summary>
        /// Has no Key attribute; the name is the class name followed by ID.
        /// </summary>
        public int PatientResultTestConfigurationID { get; set; }
        /// <summary>
        /// Non-nullable, so every configuration row names a test code; nothing in this class stops
        /// two rows from sharing one.
        /// </summary>
        public int TestCode { get; set; }
        /// <summary>
        /// Nullable, so a row can leave the length unset.
        /// </summary>
        public int? ResultLength { get; set; }
        [StringLength(250)]
        public string? ReportName { get; set; }
        /// <summary>
        /// Nullable bool; the parent name and sort position next to it are also nullable, so a row
        /// without a parent can leave all three unset.
        /// </summary>
        public Boolean? hasParentReport { get; set; }
        [StringLength(250)]
        public string? ParentReportName { get; set; }
        /// <summary>
        /// An int, so ordering by it is numeric.
        /// </summary>
        public int? SortInParentReport { get; set; }
        /// <summary>
        /// A single unit for the whole test, capped at 150 characters, separate from the uncapped
        /// TestUnit1 to TestUnit30 further down.
        /// </summary>
        [StringLength(150)]
        public string? TestUnit { get; set; }
        /// <summary>
        /// ReportTitle and ReportSubTitle have no length cap, unlike ReportName.
        /// </summary>
        public string? ReportTitle { get; set; }
        public string? ReportSubTitle { get; set; }

        /// <summary>
        /// Two extra defaults, for positions 1 and 2 only, kept separate from R1Default and
        /// R2Default below; both pairs exist side by side with the same 150-character cap.
        /// </summary>
        [StringLength(150)]
        public string? R1DefaultValue { get; set; }
        [StringLength(150)]
        public string? R2DefaultValue { get; set; }

        /// <summary>
        /// R1Title to R30Title give one nullable label per position, each up to 150 characters.
        /// </summary>
        [StringLength(150)]
        public string? R1Title { get; set; }
        [StringLength(150)]
        public string? R2Title { get; set; }
        [StringLength(150)]
        public string? R3Title { get; set; }
        [StringLength(150)]
        public string? R4Title { get; set; }
        /// <summary>
        /// Each position n has four entries across the series; for n = 5 they are R5Title,
        /// R5Default, TestNormal5 and TestUnit5.
        /// </summary>
        [StringLength(150)]
        public string? R5Title { get; set; }
        [StringLength(150)]
        public string? R6Title { get; set; }
        [StringLength(150)]
        public string? R7Title { get; set; }
        [StringLength(150)]
        public string? R8Title { get; set; }
        [StringLength(150)]
        public string? R9Title { get; set; }
        [StringLength(150)]
        public string? R10Title { get; set; }
        [StringLength(150)]
        public string? R11Title { get; set; }
        [StringLength(150)]
        public string? R12Title { get; set; }
        [StringLength(150)]
        public string? R13Title { get; set; }
        [StringLength(150)]
        public string? R14Title { get; set; }
        [StringLength(150)]
        public string? R15Title { get; set; }
        [StringLength(150)]
        public string? R16Title { get; set; }
        [StringLength(150)]
        public string? R17Title { get; set; }
        [StringLength(150)]
        public string? R18Title { get; set; }
        [StringLength(150)]
        public string? R19Title { get; set; }
        [StringLength(150)]
        public string? R20Title { get; set; }
        [StringLength(150)]
        public string? R21Title { get; set; }
        [StringLength(150)]
        public string? R22Title { get; set; }
        [StringLength(150)]
        public string? R23Title { get; set; }
        [StringLength(150)]
        public string? R24Title { get; set; }
        [StringLength(150)]
        public string? R25Title { get; set; }
        [StringLength(150)]
        public string? R26Title { get; set; }
        [StringLength(150)]
        public string? R27Title { get; set; }
        [StringLength(150)]
        public string? R28Title { get; set; }
        [StringLength(150)]
        public string? R29Title { get; set; }
        /// <summary>
        /// The last title; no series in this class goes past position 30.
        /// </summary>
        [StringLength(150)]
        public string? R30Title { get; set; }

        /// <summary>
        /// R1Default to R30Default use the same numbering and 150-character cap as the titles.
        /// </summary>
        [StringLength(150)]
        public string? R1Default { get; set; }
        [StringLength(150)]
        public string? R2Default { get; set; }
        [StringLength(150)]
        public string? R3Default { get; set; }
        [StringLength(150)]
        public string? R4Default { get; set; }
        [StringLength(150)]
        public string? R5Default { get; set; }
        [StringLength(150)]
        public string? R6Default { get; set; }
        [StringLength(150)]
        public string? R7Default { get; set; }
        [StringLength(150)]
        public string? R8Default { get; set; }
        [StringLength(150)]
        public string? R9Default { get; set; }
        [StringLength(150)]
        public string? R10Default { get; set; }
        [StringLength(150)]
        public string? R11Default { get; set; }
        [StringLength(150)]
        public string? R12Default { get; set; }
        [StringLength(150)]
        public string? R13Default { get; set; }
        [StringLength(150)]
        public string? R14Default { get; set; }
        [StringLength(150)]
        public string? R15Default { get; set; }
        [StringLength(150)]
        public string? R16Default { get; set; }
        [StringLength(150)]
        public string? R17Default { get; set; }
        [StringLength(150)]
        public string? R18Default { get; set; }
        [StringLength(150)]
        public string? R19Default { get; set; }
        [StringLength(150)]
        public string? R20Default { get; set; }
        [StringLength(150)]
        public string? R21Default { get; set; }
        [StringLength(150)]
        public string? R22Default { get; set; }
        [StringLength(150)]
        public string? R23Default { get; set; }
        [StringLength(150)]
        public string? R24Default { get; set; }
        [StringLength(150)]
        public string? R25Default { get; set; }
        [StringLength(150)]
        public string? R26Default { get; set; }
        [StringLength(150)]
        public string? R27Default { get; set; }
        [StringLength(150)]
        public string? R28Default { get; set; }
        [StringLength(150)]
        public string? R29Default { get; set; }
        /// <summary>
        /// Last default; it pairs with R30Title above and TestNormal30 below.
        /// </summary>
        [StringLength(150)]
        public string? R30Default { get; set; }

        /// <summary>
        /// TestNormal1 to TestNormal30 have no length cap, unlike the titles and defaults, so they
        /// can hold longer text.
        /// </summary>
        public string? TestNormal1 { get; set; }
        public string? TestNormal2 { get; set; }
        public string? TestNormal3 { get; set; }
        public string? TestNormal4 { get; set; }
        public string? TestNormal5 { get; set; }
        public string? TestNormal6 { get; set; }
        public string? TestNormal7 { get; set; }
        public string? TestNormal8 { get; set; }
        public string? TestNormal9 { get; set; }
        public string? TestNormal10 { get; set; }
        public string? TestNormal11 { get; set; }
        public string? TestNormal12 { get; set; }
        public string? TestNormal13 { get; set; }
        public string? TestNormal14 { get; set; }
        public string? TestNormal15 { get; set; }
        public string? TestNormal16 { get; set; }
        public string? TestNormal17 { get; set; }
        public string? TestNormal18 { get; set; }
        public string? TestNormal19 { get; set; }
        public string? TestNormal20 { get; set; }
        public string? TestNormal21 { get; set; }
        public string? TestNormal22 { get; set; }
        public string? TestNormal23 { get; set; }
        public string? TestNormal24 { get; set; }
        public string? TestNormal25 { get; set; }
        public string? TestNormal26 { get; set; }
        public string? TestNormal27 { get; set; }
        public string? TestNormal28 { get; set; }
        public string? TestNormal29 { get; set; }
        public string? TestNormal30 { get; set; }

        /// <summary>
        /// Three labels, one per comment slot, each up to 150 characters.
        /// </summary>
        [StringLength(150)]
        public string? Comment1Title { get; set; }
        [StringLength(150)]
        public string? Comment2Title { get; set; }
        [StringLength(150)]
        public string? Comment3Title { get; set; }

        /// <summary>
        /// Only creation fields are kept here; unlike PatientResult, there are no modification
        /// fields.
        /// </summary>
        public int? CreatedBy { get; set; }
        public DateTime? CreatedAt { get; set; }

        /// <summary>
        /// TestUnit1 to TestUnit30 give each position its own unit with no length cap, separate
        /// from the single capped TestUnit above.
        /// </summary>
        public string? TestUnit1 { get; set; }
        public string? TestUnit2 { get; set; }
        public string? TestUnit3 { get; set; }
        public string? TestUnit4 { get; set; }
        public string? TestUnit5 { get; set; }
        public string? TestUnit6 { get; set; }
        public string? TestUnit7 { get; set; }
        public string? TestUnit8 { get; set; }
        public string? TestUnit9 { get; set; }
        public string? TestUnit10 { get; set; }
        public string? TestUnit11 { get; set; }
        public string? TestUnit12 { get; set; }
        public string? TestUnit13 { get; set; }
        public string? TestUnit14 { get; set; }
        public string? TestUnit15 { get; set; }
        public string? TestUnit16 { get; set; }
        public string? TestUnit17 { get; set; }
        public string? TestUnit18 { get; set; }
        public string? TestUnit19 { get; set; }
        public string? TestUnit20 { get; set; }
        public string? TestUnit21 { get; set; }
        public string? TestUnit22 { get; set; }
        public string? TestUnit23 { get; set; }
        public string? TestUnit24 { get; set; }
        public string? TestUnit25 { get; set; }
        public string? TestUnit26 { get; set; }
        public string? TestUnit27 { get; set; }
        public string? TestUnit28 { get; set; }
        public string? TestUnit29 { get; set; }
        public string? TestUnit30 { get; set; }

    }
}
