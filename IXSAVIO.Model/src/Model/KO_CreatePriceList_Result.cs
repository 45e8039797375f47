/*
 * Keyless EF Core row carrying one text column, MyResut.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_CreatePriceList_Result
    {
        public string MyResut { get; set; }
    }
}
