/*
 * Keyless doctor row with DoctorID, DoctorName, VisitCount and Range, the same shape as
 * KO_GetDoctorWithSameName_Result.
 */
using System;
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetDoctorWithFirstChar_Result
{
    public int DoctorID { get; set; }
    public string DoctorName { get; set; }
    public int VisitCount { get; set; }
    public int Range { get; set; }
}
