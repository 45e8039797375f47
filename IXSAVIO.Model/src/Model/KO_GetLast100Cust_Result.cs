/*
 * Keyless row with a customer's custname, CUSTCODE, a DOCID and its non-nullable DOCDATE.
 */
using System;
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetLast100Cust_Result 
{
    public string custname { get; set; }
    public string DOCID { get; set; }
    public string CUSTCODE { get; set; }
    public DateTime DOCDATE { get; set; }
}
