/*
 * Keyless result whose only column, Deels, comes back as a string.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class KO_UserDeelStatistics_Result
{
    public string Deels { get; set; }
}
