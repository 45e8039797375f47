/*
 * Keyless EF Core row with a single output string per row.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_DeleteBackUpFile_Result
    {
        public string output { get; set; }
    }
}
