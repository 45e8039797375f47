/*
 * Keyless row for one stored device test result: values R1 to R3, AGE, test code and caption,
 * DOCID and customer details, and modification info.
 */
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetAllMedicalDevicesTestResult_Result
{
    public int PatientResultID { get; set; }
    public string? R1 { get; set; }
    public string? R2 { get; set; }
    public string? R3 { get; set; }
    public string? AGE { get; set; }
    public int? TestCode { get; set; }
    public string? DOCID { get; set; }
    public string? CustName { get; set; }
    /// <summary>
    /// DaySerial and PID are non-nullable ints, so a NULL in either fails materialization;
    /// ModifiedAt is a string, not a DateTime.
    /// </summary>
    public int DaySerial { get; set; }
    public int PID { get; set; }
    public string? TestCap { get; set; }
    public string? ModifiedBy { get; set; }
    public string? ModifiedAt { get; set; }
}
