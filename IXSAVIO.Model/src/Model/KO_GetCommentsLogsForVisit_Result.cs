/*
 * Keyless row for one visit comment, with its type and the user's English and Arabic names;
 * CreatedAt arrives as a string, not a DateTime.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class KO_GetCommentsLogsForVisit_Result
{
    public int Id { get; set; }
    public string VisitId { get; set; }
    public string CommentType { get; set; }
    public string Comment { get; set; }
    public string UserNameEnglish { get; set; }
    public string UserNameArabic { get; set; }
    public string CreatedAt { get; set; }
}
