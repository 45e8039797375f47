/*
 * Fetches the KO_AllCustomersHaveLaterValue rows for one branch and a date range through a context
 * opened for that single call.
 */
using IXSAVIO.Model.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXSAVIO.Business
{
   public class LaterCatchBLL : IXSAVIOBaseBLL, ILaterCatchBLL
    {
        public LaterCatchBLL(string LabID) : base (LabID)
        {

        }

        public List<KO_AllCustomersHaveLaterValue_Result> GetRange(DateTime DateFrom , DateTime DateTo,int BranchID)
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            {
                // Result is read before the using block ends, while the context is still open.
                return context.KO_AllCustomersHaveLaterValue(DateFrom,DateTo,BranchID).Result;

            }
        }
    }
}
