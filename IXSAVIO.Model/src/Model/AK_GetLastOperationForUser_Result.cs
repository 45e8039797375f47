/*
 * Keyless EF Core row shape carrying four text columns, so every value, Time included, arrives as
 * a string.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class AK_GetLastOperationForUser_Result
    {
        public string ActionType { get; set; }
        public string Time { get; set; }
        public string FullDesctiption { get; set; }
        public string ObjectDetails { get; set; }
    }
}
