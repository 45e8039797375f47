/*
 * Keyless doctor match row: id, name, telephone, VisitCount and a Range integer; it adds Telephone
 * to the FirstChar and SameName row shape.
 */
using System;
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetDoctorStartWith_Result
{
    public int DoctorID { get; set; }
    public string? DoctorName { get; set; }
    public string? Telephone { get; set; }
    public int VisitCount { get; set; }
    public int Range { get; set; }
}
