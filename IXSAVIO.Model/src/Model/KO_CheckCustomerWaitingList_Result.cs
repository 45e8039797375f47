/*
 * Keyless EF Core row for one waiting customer; every int column is non-nullable, so a null RANK,
 * ID or percentage fails the read.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_CheckCustomerWaitingList_Result
    {
        public int RANK { get; set; }
        public string CustName { get; set; }
        public string ActionType { get; set; }
        public int WaitingCustomerID { get; set; }
        public int ThePercentage { get; set; }
    }
}
