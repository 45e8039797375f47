/*
 * Keyless waiting-list row: its id, an iSCustomerComeBefor flag, customer code and names, an
 * ActionType, an isActive flag and creation details.
 */
using System;
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetAllWaitingCustomers_Result
{
    public int WaitingCustomerID { get; set; }
    public bool? iSCustomerComeBefor { get; set; }

    public string? Custcode { get; set; }
    public string? Custname { get; set; }
    /// <summary>
    /// CustNameifComeToLabBefor is a second name column beside Custname; both are nullable.
    /// </summary>
    public string? CustNameifComeToLabBefor { get; set; }
    public string? ActionType { get; set; }
    public bool? isActive { get; set; }
    public DateTime? CreatedDate { get; set; }
    public int? CreatedBy { get; set; }
}
