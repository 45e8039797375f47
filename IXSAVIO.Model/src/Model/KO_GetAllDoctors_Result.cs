/*
 * Keyless EF Core row pairing a required DoctorID with a DoctorName.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_GetAllDoctors_Result
    {
        public int DoctorID { get; set; }
        public string DoctorName { get; set; }
    }
}
