/*
 * Loads sheet rows through one context call, filtered by date range, pid, serial range, medical
 * device and test code.
 */
using IXSAVIO.Model.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXSAVIO.Business
{
    public class SheetBLL : IXSAVIOBaseBLL
    {
        public SheetBLL(string LabID) : base(LabID) { }
        public List<KO_NewSheet_Result> LoadSheetData(DateTime dateFrom, DateTime dateTo, int pid, int serialFrom, int serialTo,int medicalDeviceId,int testCode)
        {
            // Any dateFrom before the year 2000, such as default(DateTime) in year 1, returns an
            // empty list without opening the database.
            if (dateFrom.Year < 2000)
                return new List<KO_NewSheet_Result>();

            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            {
                return context.KO_NewSheet(dateFrom, dateTo, pid, serialFrom, serialTo, medicalDeviceId, testCode).ToList();
            }
        }

    }
}
