/*
 * Keyless, untracked row describing a home visit request: customer identity and contacts, request
 * comment, doctor and VisitDeel references, tests, pricing and dates. Only HomeVisitRequestId is
 * non-nullable, so any other column may come back NULL without failing the read.
 */
using System;
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetAllHomeVisitRequest_Result
{
    public int HomeVisitRequestId { get; set; }
    public string? CustomerCode { get; set; }
    public string? CustomerName { get; set; }
    public string? CustomerAddress { get; set; }
    public string? CustomerMobile { get; set; }
    public string? RequestComment { get; set; }
    public string? DoctorName { get; set; }
    public int? DoctorID { get; set; }
    public string? VisitDeelName { get; set; }
    public int? VisitDeelId { get; set; }
    public string? CustomerTelephone { get; set; }
    public string? UserNameArabic { get; set; }
    public string? Tests { get; set; }
    public string? TestIDS { get; set; }
    public string? MedecinObjec { get; set; }
    public string? Customer { get; set; }
    
    /// <summary>
    /// Money fields are nullable doubles, and C# lifted arithmetic yields null if any operand is
    /// null, e.g. Total - AfterDealDiscount + HomeVisitFees is null when HomeVisitFees is missing.
    /// </summary>
    public double? Total { get; set; }
    public double? AfterDealDiscount { get; set; }
    public double? HomeVisitFees { get; set; }
    public double? NeedToPaied { get; set; }

    public DateTime? VisitAgreedDate { get; set; }
    public DateTime? CreatedDate { get; set; }
}
