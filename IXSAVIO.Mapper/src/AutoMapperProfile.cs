/*
 * Private helpers for the mapping profile turn nullable values into display text: a flag becomes a
 * mark or empty text, and a follow-up code becomes an Arabic label.
 */
using AutoMapper;

namespace IXSAVIO.Mapper
{
    public partial class AutoMapperProfile : Profile
    {
        private string BoolToString(bool? value)
        {
            if (value == null) return string.Empty;
            return value.Value ? "✅" : "❌";
        }

        private string MapFollowUpResult(int? followUpResult)
        {
            if (followUpResult == null)
                return "لم تتم المتابعة";

            // Codes outside 1 to 6, such as 0 or 7, get the same label as null.
            return followUpResult switch
            {
                1 => "لم يتم الرد",
                2 => "الرقم خطأ",
                3 => "غضبان",
                4 => "عادي",
                5 => "فرحان",
                6 => "بحاجة لإستفسار طبيب",
                _ => "لم تتم المتابعة",
            };
        }
    }
}
