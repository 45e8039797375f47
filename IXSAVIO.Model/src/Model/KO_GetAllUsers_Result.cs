/*
 * Keyless row describing a user: name, RoleId and userid, an Active flag, a set of Mo_ booleans, a
 * set of Do and do booleans, web, Android and iOS flags, and optional TimeFrom and TimeTo values.
 */
using System;
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetAllUsers_Result
{
    public string userfname { get; set; }
    public int RoleId { get; set; }
    public int userid { get; set; }
    public bool Active { get; set; }
    /// <summary>
    /// The Mo_ flags are non-nullable bools, so a NULL in any of these columns fails
    /// materialization rather than reading as false.
    /// </summary>
    public bool Mo_Dashboard { get; set; }
    public bool Mo_Store { get; set; }
    public bool Mo_Doctors { get; set; }
    public bool Mo_Sampling { get; set; }
    public bool Mo_Computer { get; set; }
    public bool Mo_Revision { get; set; }
    public bool Mo_Review { get; set; }
    public bool Mo_Tests { get; set; }
    public bool Mo_Reports { get; set; }
    public bool Mo_Resception { get; set; }
    public bool Mo_OldData { get; set; }
    public bool Mo_Control { get; set; }
    public bool Mo_UpdateFiles { get; set; }
    public bool Mo_Quicks { get; set; }
    /// <summary>
    /// DoOpenFile through doSendToDoctor follow the same rule: each is a non-nullable bool and
    /// needs a non-NULL column value.
    /// </summary>
    public bool DoOpenFile { get; set; }
    public bool DoPrint { get; set; }
    public bool DoSampling { get; set; }
    public bool DoSamplingSecond { get; set; }
    public bool DoSamplingUnder { get; set; }
    public bool DoReview { get; set; }
    public bool DoReason { get; set; }
    public bool DoWhatsApp { get; set; }
    public bool DoTestsFunctions { get; set; }
    public bool WebApplication { get; set; }
    public bool MobileAndroid { get; set; }
    public bool MobileIOS { get; set; }
    public bool DoDliver { get; set; }
    public bool doSendToDoctor { get; set; }
    /// <summary>
    /// TimeFrom and TimeTo are nullable, so a user row may carry neither value.
    /// </summary>
    public DateTime? TimeFrom { get; set; }
    public DateTime? TimeTo { get; set; }
}
