/*
 * Keyless EF Core result type with no members; EF never tracks its instances.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class UpdateBackDB_Result
{
}
