/*
 * Keyless row for a test group: id, name, optional description, parent test code and name, an
 * isDeleted flag and a creation date.
 */
using System;
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetAllTestGroups_Result
{
    public int TestGroupID { get; set; }
    public string TestGroupName { get; set; }
    public string? TestGroupDescription { get; set; }
    /// <summary>
    /// TestParentCode is a non-nullable int, so a group row with NULL there fails to load.
    /// </summary>
    public int TestParentCode { get; set; }
    public bool? isDeleted { get; set; }
    public DateTime? CreatedDate { get; set; }
    public string TestParentName { get; set; }
}
