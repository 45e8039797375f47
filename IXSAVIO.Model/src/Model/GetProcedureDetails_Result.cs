/*
 * Keyless EF Core row of one Key string paired with its Value string.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class GetProcedureDetails_Result
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
