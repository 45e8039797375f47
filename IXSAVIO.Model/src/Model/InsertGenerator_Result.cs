/*
 * Keyless EF Core row holding a single text column, InsertStatment, per row read.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class InsertGenerator_Result
    {
        public string InsertStatment { get; set; }
    }
}
