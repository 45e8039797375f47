/*
 * Keyless query row with a test's code, name and TestCap text, plus a price that may be null.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class AK_GetTestByStartWith_Result
{
    public int TestCode { get; set; }
    public string TestName { get; set; }
    public string TestCap { get; set; }
    public decimal? Price { get; set; }
}
