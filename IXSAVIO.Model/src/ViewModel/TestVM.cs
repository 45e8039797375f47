/*
 * Flat view of one test: integer TestCode, name and caption strings, integer fields TestDep,
 * TestSmp, TestVac, TestType and realtime, optional TestMax and TestMin, nullable creation and
 * modification stamps, and a PricesDetails list that starts null.
 */
using IXSAVIO.Model.Model;
using System;
using System.Collections.Generic;

namespace IXSAVIO.Model.ViewModel
{
    public class TestVM
    {
        public int TestCode { get; set; }
        public string TestName { get; set; }
        public string TestCap { get; set; }
        public int TestDep { get; set; }
        public int TestSmp { get; set; }
        public int TestVac { get; set; }
        public int TestType { get; set; }
        public int? TestMax { get; set; }
        public int? TestMin { get; set; }
        public int realtime { get; set; }
        public DateTime? created_at { get; set; }
        public int? created_by { get; set; }
        public DateTime? modify_at { get; set; }
        public int? modify_by { get; set; }
        public List<PricesDetails> Prices { get; set; }
    }
}
