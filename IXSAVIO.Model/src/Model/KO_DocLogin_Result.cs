/*
 * Keyless EF Core row of an int DID together with DFNAME and DPASS strings.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_DocLogin_Result
    {
        public int DID { get; set; }
        public string DFNAME { get; set; }
        public string DPASS { get; set; }
    }
}
