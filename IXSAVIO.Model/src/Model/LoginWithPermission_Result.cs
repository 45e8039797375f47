/*
 * Keyless query result of Key and Value string pairs, never tracked by EF Core.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class LoginWithPermission_Result
{
    public string Key { get; set; }
    public string Value { get; set; }
}
