/*
 * Keyless EF Core row carrying one Value string per row.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_ClinicDoctor_GetClinicDoctorProfile_Result
    {
        public string Value { get; set; }
    }
}
