/*
 * Contract for turning deal-visit rows into workbook bytes; ExportService implements it.
 */
using IXSAVIO.Model.Model;
using System.Collections.Generic;

namespace Utils.Services
{
    public interface IExportService
    {
        byte[] ExportAllVisitsByDeelIDInRange(List<KHA_GetAllVisitsByDeelIDInRange_Result> data);
    }
}
