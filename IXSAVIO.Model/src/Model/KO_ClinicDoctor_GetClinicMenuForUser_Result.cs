/*
 * Keyless EF Core row per menu entry; OrderCode is text, so sorting it as a string puts "10"
 * before "9".
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_ClinicDoctor_GetClinicMenuForUser_Result
    {
        public string OrderCode { get; set; }
        public string MenuTitle { get; set; }
        public string MenuType { get; set; }
        public string Icon { get; set; }
        public string Href { get; set; }
    }
}
