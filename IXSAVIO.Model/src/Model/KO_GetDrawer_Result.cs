/*
 * Keyless drawer entry row: MyType and TRTYPE codes, document date, id and type, drawer, branch
 * and day serial, customer and user names, and value, credit and debit amounts.
 */
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetDrawer_Result 
{
    public int MyType { get; set; }
    public string? DOCDATE { get; set; }
    public string? DOCID { get; set; }
    public int? DrawerID { get; set; }
    public int? BranchId { get; set; }
    public int? dayserial { get; set; }
    public string? custname { get; set; }
    public int TRTYPE { get; set; }
    public string? DOCTYPE { get; set; }
    public double? THEVALUE { get; set; }
    /// <summary>
    /// CREDIT is a double but DEBIT is a decimal, so combining them needs an explicit conversion.
    /// </summary>
    public double? CREDIT { get; set; }
    public decimal? DEBIT { get; set; }
    public string userfname { get; set; }
}
