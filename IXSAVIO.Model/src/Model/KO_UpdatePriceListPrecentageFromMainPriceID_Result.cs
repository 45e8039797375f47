/*
 * Keyless row of docid, TestCode and a nullable decimal netvalue, shaped like the matching
 * PricesDetails columns.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class KO_UpdatePriceListPrecentageFromMainPriceID_Result
{
    public int docid { get; set; }
    public int TestCode { get; set; }
    public decimal? netvalue { get; set; }
}
