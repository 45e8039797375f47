/*
 * Keyless row for one operation log entry, with an optional user, a nullable timestamp and an int
 * DataType that tags the string Data.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class KHA_LoadPageEvent
{
    public int OperationLogId { get; set; }
    public int? UserId { get; set; }
    public string UserName { get; set; }
    public DateTime? CreatedAt { get; set; }
    public int DataType { get; set; }
    public string Data { get; set; }
}
