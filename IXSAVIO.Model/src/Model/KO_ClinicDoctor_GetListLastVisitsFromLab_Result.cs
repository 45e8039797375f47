/*
 * Keyless EF Core row with date, id and name as strings and LATER as a non-nullable double, so a
 * null LATER fails the read.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_ClinicDoctor_GetListLastVisitsFromLab_Result
    {
        public string DOCDATE { get; set; }
        public string DOCID { get; set; }
        public string CUSTNAME { get; set; }
        public double LATER { get; set; }
    }
}
