/*
 * Keyless visit row: Serial and DaySerial, customer name and address, doctor name, an AllTests
 * string, CREATED_AT and an AllTotal amount.
 */
using System;
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetAllVisitsByDeelIDInRange_Result
{
    public int Serial { get; set; }
    public int DaySerial { get; set; }
    public string? CUSTNAME { get; set; }
    /// <summary>
    /// AllTotal is a float, unlike the double and decimal amounts elsewhere, so it keeps fewer
    /// significant digits.
    /// </summary>
    public float AllTotal { get; set; }
    public DateTime CREATED_AT { get; set; }
    public string? ename { get; set; }
    public string DoctorName { get; set; }
    public string AllTests { get; set; }
    public string CUSTADD { get; set; }
}
