/*
 * Keyless query row with a text label, an integer type code and a nullable total.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class AK_CompareStatisticsCharts_Result
{
    public string TextLabel { get; set; }
    public int TypeCode { get; set; }
    public int? Total { get; set; }
}
