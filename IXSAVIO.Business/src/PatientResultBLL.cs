/*
 * Reads and writes lab patient results and per-test result configurations through MELMEBEXContext.
 * Each call opens a fresh context on the inherited connection string and disposes it before
 * returning. Reads come from KO_ functions keyed by document id, or from table queries keyed by
 * test code, and are materialized before the context closes. Writes either set single fields (R1
 * or R2, plus ModifiedBy) on the row matched by document id and test code, or add or update a
 * whole entity depending on whether its key is zero.
 */
using IXSAVIO.Logger;
using IXSAVIO.Model.Model;
using IXSAVIO.Util;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace IXSAVIO.Business
{
    public class PatientResultBLL : IXSAVIOBaseBLL
    {
        public PatientResultBLL(string LabID) : base(LabID)
        {

        }

        public List<KO_GetPatientResultByDocid_Result> getPatientResultByDocid(string docid)
        {
            using (var ent = new MELMEBEXContext(this.conString))
            {
                // ToList runs the query while the context is still open, so the results stay
                // usable after the using block disposes it.
                return ent.KO_GetPatientResultByDocid(docid).ToList();
            }
        }

        public List<KO_GetPatientResultHistoryByDOCID_Result> getPatientHistoryByDocid(string docid)
        {
            using (var ent = new MELMEBEXContext(this.conString))
            {
                return ent.KO_GetPatientResultHistoryByDOCID(docid).ToList();
            }
        }

        public object SaveTitreR2(string docid, string titre, int TestCode, int UserId)
        {
            using (var ent = new MELMEBEXContext(this.conString))
            {
                // The row is matched on both DOCID and TestCode, and FirstOrDefault takes the
                // first one if several match.
                var patientResult = ent.PatientResults.Where(x => x.DOCID == docid && x.TestCode == TestCode).FirstOrDefault();
                patientResult.R2 = titre;
                patientResult.ModifiedBy = UserId;
                ent.SaveChanges();
                // Returns the tracked entity after its new R2 and ModifiedBy values have been
                // saved.
                return patientResult;
            }
        }


        public object SaveResultR1(string docid, string result, int TestCode, int UserId)
        {
            using (var ent = new MELMEBEXContext(this.conString))
            {
                var patientResult = ent.PatientResults.Where(x => x.DOCID == docid && x.TestCode == TestCode).FirstOrDefault();
                patientResult.R1 = result;
                patientResult.ModifiedBy = UserId;
                ent.SaveChanges();
                return patientResult;
            }
        }

        public object SaveTestResult(PatientResult model)
        {
            using (var ent = new MELMEBEXContext(this.conString))
            {
                var dbresult = ent.PatientResults.Where(d => d.TestCode == model.TestCode && d.DOCID == model.DOCID).FirstOrDefault();
                dbresult = model;

                // A PatientResultID of 0 marks a new row to insert. Any other value updates the
                // row with that key; for example, an ID of 15 is updated in place.
                if (model.PatientResultID == 0)
                {
                    ent.PatientResults.Add(dbresult);
                }

                else
                    ent.PatientResults.Update(dbresult);


                // Returns the number of rows written by SaveChanges, boxed as object.
                return ent.SaveChanges();
            }
        }


        public object SaveTestConfiguration(PatientResultTestConfiguration model)
        {
            using (var ent = new MELMEBEXContext(this.conString))
            {
                var dbresult = ent.PatientResultTestConfigurations.Where(d => d.TestCode == model.TestCode).FirstOrDefault();
                dbresult = model;

                // The same zero-key rule decides between insert and update for configurations.
                if (model.PatientResultTestConfigurationID == 0)
                {
                    ent.PatientResultTestConfigurations.Add(dbresult);
                }

                else
                    ent.PatientResultTestConfigurations.Update(dbresult);


                return ent.SaveChanges();
            }
        }


        public PatientResultTestConfiguration getTestConfiguration(int testcode)
        {
            using (var ent = new MELMEBEXContext(this.conString))
            {
                // Returns null when no configuration exists for the test code.
                return ent.PatientResultTestConfigurations.Where(x => x.TestCode == testcode).FirstOrDefault();
            }
        }


    }



}
