/*
 * Keyless EF Core row of three text columns: CUSTCODE, CUSTNAME and mebname.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_CardPrinter_Result
    {
        public string CUSTCODE { get; set; }
        public string CUSTNAME { get; set; }
        public string mebname { get; set; }
    }
}
