/*
 * Keyless row: a DOCID, a nullable LATER amount, DOCDATE kept as a string rather than a date, and
 * DOCTORNAME.
 */
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetAllLaterOnCustomerInDetails_Result
{
    public string DOCID { get; set; }
    public double? LATER { get; set; }
    public string DOCDATE { get; set; }
    public string DOCTORNAME { get; set; }
}
