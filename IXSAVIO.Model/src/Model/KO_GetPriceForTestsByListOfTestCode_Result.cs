/*
 * Keyless row that pairs a DeelID and a TestCode with a nullable decimal Price.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class KO_GetPriceForTestsByListOfTestCode_Result
{
    public int DeelID { get; set; }
    public int TestCode { get; set; }
    public decimal? Price { get; set; }
}
