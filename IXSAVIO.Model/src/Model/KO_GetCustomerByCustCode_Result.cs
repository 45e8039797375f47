/*
 * Keyless row giving a customer's CUSTCODE, CUSTNAME and mebname; all three columns are nullable.
 */
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetCustomerByCustCode_Result
{
    public string? mebname { get; set; }
    public string? CUSTCODE { get; set; }
    public string? CUSTNAME { get; set; }
}
