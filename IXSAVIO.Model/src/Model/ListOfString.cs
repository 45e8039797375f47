/*
 * Keyless single-column row exposing one nullable PName string.
 */
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class ListOfString
{
    public string? PName { get; set; }
}
