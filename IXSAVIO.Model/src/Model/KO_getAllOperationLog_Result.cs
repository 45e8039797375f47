/*
 * Keyless operation log row: action type, document, customer and test references with their names,
 * creator and user name, timestamps, day serial, request date and a FullDesctiption text.
 */
using System;
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_getAllOperationLog_Result
{
    public int OperationLogId { get; set; }
    public int? ActionType { get; set; }
    public string? Docid { get; set; }
    public string? CustCode { get; set; }
    public string? TestCode { get; set; }
    public int? CreatedBy { get; set; }
    /// <summary>
    /// CreatedAt is a string while ReqestDate is a DateTime, so the two need different handling
    /// when sorted or compared.
    /// </summary>
    public string? CreatedAt { get; set; }
    public string FullDesctiption { get; set; }
    public int? DaySerial { get; set; }
    public DateTime? ReqestDate { get; set; }
    public string? CustName { get; set; }
    public string? TestName { get; set; }
    public string userfname { get; set; }
}
