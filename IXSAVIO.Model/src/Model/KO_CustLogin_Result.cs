/*
 * Keyless EF Core row of CID, CFNAME and CPASS, all read as strings.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_CustLogin_Result
    {
        public string CID { get; set; }
        public string CFNAME { get; set; }
        public string CPASS { get; set; }
    }
}
