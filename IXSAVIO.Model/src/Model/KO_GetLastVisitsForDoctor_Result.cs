/*
 * Keyless row for one visit, holding a string DOCID, the date, the customer, the test text and a
 * nullable THETOTAL.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class KO_GetLastVisitsForDoctor_Result
{
    public string DOCID { get; set; }
    public DateTime DOCDATE { get; set; }
    public string CUSTCODE { get; set; }
    public string CUSTNAME { get; set; }
    public string Tests { get; set; }
    public double? THETOTAL { get; set; }
}
