/*
 * Keyless row carrying one test definition: code, names and caption, type and parent, the TestDep,
 * TestSmp, TestVac and TestGrp values, limits, cost and price, unit and report settings, audit
 * columns, sort keys, a Prices string and a counts column. EF Core reads it without tracking and,
 * by default, matches each property to a result column by name, so renaming one breaks the
 * mapping.
 */
using System;
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetAllTests_Result
{
    public int? counts { get; set; }
    /// <summary>
    /// TestCode, TestType, TestDep, TestSmp, TestVac, DefType, spPage, REPVIS and realtime are
    /// non-nullable value types, so a NULL in any of those columns fails materialization.
    /// </summary>
    public int TestCode { get; set; }
    public string? TestName { get; set; }
    public string TestCap { get; set; }
    public int TestType { get; set; }
    public int? TestParent { get; set; }
    public int TestDep { get; set; }
    public int TestSmp { get; set; }
    public int TestVac { get; set; }
    public int? TestGrp { get; set; }
    public int? TestCont { get; set; }
    public int? TestLunit { get; set; }
    public int? TestMin { get; set; }
    public int? TestMax { get; set; }
    /// <summary>
    /// TestCost and TestPrice are decimals, unlike the double amounts in other result rows, so
    /// mixing them in arithmetic needs an explicit conversion.
    /// </summary>
    public decimal? TestCost { get; set; }
    public decimal? TestPrice { get; set; }
    public string? TestSize { get; set; }
    public int? TestTime { get; set; }
    public int DefType { get; set; }
    public bool spPage { get; set; }
    public int? TestBarcode { get; set; }
    public string? Testunit { get; set; }
    public int? testeqi { get; set; }
    public string? TestRepno { get; set; }
    public string? TestComment { get; set; }
    public string? TestFun { get; set; }
    public string? Funname { get; set; }
    public string? DEFVALUE { get; set; }
    public bool REPVIS { get; set; }

    public string? SendBack { get; set; }
    /// <summary>
    /// All four audit columns are nullable, so rows without audit data still load.
    /// </summary>
    public int? created_by { get; set; }
    public DateTime? created_at { get; set; }
    public int? modify_by { get; set; }
    public DateTime? modify_at { get; set; }
    public int realtime { get; set; }
    public int? rpt { get; set; }
    public int? sort { get; set; }
    public int? shsort { get; set; }
    /// <summary>
    /// Prices arrives as one string rather than as a collection.
    /// </summary>
    public string? Prices { get; set; }
}
