/*
 * Keyless row for one message in an issue tracker thread: sender id and name, message text and
 * type, timestamps and an isDeveloper flag.
 */
using System;
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetAllIssueTrackerDetailsByIssueTrackerID_Result
{
    /// <summary>
    /// issueTrackerDetails is the only non-nullable column; iDADateTime is a string while CreatedAt
    /// is a DateTime.
    /// </summary>
    public int issueTrackerDetails { get; set; }
    public int? issueTrackerId { get; set; }
    public int? FromUserId { get; set; }
    public string? issueMessage { get; set; }
    public DateTime? CreatedAt { get; set; }
    public bool? isDeveloper { get; set; }
    public string? MessageTypeID { get; set; }
    public string? iDADateTime { get; set; }
    public string? UserFrom { get; set; }
}
