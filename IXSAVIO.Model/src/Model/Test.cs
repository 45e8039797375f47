/*
 * Entity mapped to the Tests table, with [Key] setting TestCode as the key. Besides naming,
 * pricing, ordering and audit columns, it links to three lookup entities through nullable foreign
 * keys that follow EF naming convention: TestVacutainerId to TestVacutainer, TestSampleTypeId to
 * TestSampleType and TestDepartmentId to TestDepartment. Each of those entities holds the inverse
 * Tests collection. TestGroups holds TestGroup link rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("Tests")]
    public class Test
    {
        [Key]
        public int TestCode { get; set; }
        public string TestName { get; set; }
        public string TestCap { get; set; }
        public bool isActive { get; set; }
        public string DEFVALUE { get; set; }
        public string Testunit { get; set; }
        /// <summary>
        /// TestDep, TestVac and TestSmp are plain int columns with no navigation property. They are
        /// separate from the nullable ...Id foreign keys below, and nothing in this class keeps the
        /// two sets in step.
        /// </summary>
        public int TestParent { get; set; }
        public int TestGrp { get; set; }
        public int TestCont { get; set; }
        public int TestLunit { get; set; }
        public int TestCost { get; set; }
        public int TestPrice { get; set; }
        public string TestSize { get; set; }
        public int TestTime { get; set; }
        public int DefType { get; set; }
        public bool spPage { get; set; }
        public int TestBarcode { get; set; }
        public string TestRepno { get; set; }
        public string TestComment { get; set; }
        public string TestFun { get; set; }
        public string Funname { get; set; }
        public bool REPVIS { get; set; }
        public string SendBack { get; set; }
        public int rpt { get; set; }
        public int sort { get; set; }
        public int shsort { get; set; }
        public int testeqi { get; set; }
        public DateTime? created_at { get; set; }
        public int? created_by { get; set; }
        public DateTime? modify_at { get; set; }
        public int? modify_by { get; set; }
        public int realtime { get; set; }
        public int TestDep { get; set; }
        public int? TestMax { get; set; }
        public int? TestMin { get; set; }
        public int TestSmp { get; set; }
        public int TestType { get; set; }
        public int TestVac { get; set; }
        /// <summary>
        /// The navigations are virtual, so EF lazy-loading proxies can fill them when proxies are
        /// enabled; otherwise they stay null unless the query includes them.
        /// </summary>
        public virtual ICollection<TestGroup> TestGroups { get; set; }
        public virtual TestVacutainer TestVacutainer { get; set; }
        public int? TestVacutainerId { get; set; }
        public virtual TestSampleType TestSampleType { get; set; }
        public int? TestSampleTypeId { get; set; }
        public virtual TestDepartment TestDepartment { get; set; }
        public int? TestDepartmentId { get; set; }
    }
}
