/*
 * Keyless query row that pairs a price list id and a test code with a price that may be null.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class AK_GetPriceForTestsByListOfTestCode_Result
{
    public int PriceListID { get; set; }
    public int TestCode { get; set; }
    public decimal? Price { get; set; }
}
