/*
 * Keyless EF Core result type that declares no columns at all.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class GetFileCodeForCollection_Result
{
}
