/*
 * Keyless result row for one test of one DOCID, carrying thirty numbered result slots, R1 to R30,
 * and three comment fields.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class KO_GetPatientResultByDocidAndTestCode_Result
{
    public string DOCID { get; set; }
    /// <summary>
    /// Nullable, so a row can come back without a test code.
    /// </summary>
    public int? TestCode { get; set; }
    public string TestName { get; set; }
    /// <summary>
    /// Every result slot is a string, so numeric values arrive as text, and any parsing or
    /// comparison is left to the caller.
    /// </summary>
    public string R1 { get; set; }
    public string R2 { get; set; }
    public string R3 { get; set; }
    public string R4 { get; set; }
    public string R5 { get; set; }
    public string R6 { get; set; }
    public string R7 { get; set; }
    public string R8 { get; set; }
    public string R9 { get; set; }
    public string R10 { get; set; }
    public string R11 { get; set; }
    public string R12 { get; set; }
    public string R13 { get; set; }
    public string R14 { get; set; }
    public string R15 { get; set; }
    public string R16 { get; set; }
    public string R17 { get; set; }
    public string R18 { get; set; }
    public string R19 { get; set; }
    public string R20 { get; set; }
    public string R21 { get; set; }
    public string R22 { get; set; }
    public string R23 { get; set; }
    public string R24 { get; set; }
    public string R25 { get; set; }
    public string R26 { get; set; }
    public string R27 { get; set; }
    public string R28 { get; set; }
    public string R29 { get; set; }
    public string R30 { get; set; }
    /// <summary>
    /// Free-text comments, kept apart from the thirty result slots.
    /// </summary>
    public string Comment1 { get; set; }
    public string Comment2 { get; set; }
    public string Comment3 { get; set; }
}
