/*
 * Keyless row holding a docid with the customer's custname and custcode.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class KO_GetRequestData_Result
{
    public string docid { get; set; }
    public string custname { get; set; }
    public string custcode { get; set; }
}
