/*
 * Lists, creates, updates and deletes KPI categories, each through a fresh MELMEBEXContext. Writes
 * return true only when SaveChanges reports changed rows.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Business
{
    public class KPIBLL : IXSAVIOBaseBLL
    {
        public KPIBLL(string LabID) : base(LabID)
        {
        }

        public List<KPICategory> GetAllKPICategory()
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                return DB.KPICategorys.ToList();
            }
        }

        public bool CreateKPICategory(KPICategory model)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                DB.KPICategorys.Add(model);
                return DB.SaveChanges() > 0 ? true : false;
            }
        }

        public bool UpdateKPICategory(KPICategory model)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                // Copies the name and total points onto the stored category. Returns false when
                // the category is missing or when both values already match.
                KPICategory KPICategory = DB.KPICategorys.FirstOrDefault(x => x.KPICategoryID == model.KPICategoryID);

                if (KPICategory != null)
                {
                    KPICategory.KPICategoryName = model.KPICategoryName;
                    KPICategory.KPITotalPoints = model.KPITotalPoints;
                }
                else
                {
                    return false;
                }

                return DB.SaveChanges() > 0 ? true : false;
            }
        }

        public bool DeleteKPICategory(int KPICategoryID)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                // When no category has this ID, nothing is removed, SaveChanges returns 0 and the
                // method returns false.
                var KPICategory = DB.KPICategorys.FirstOrDefault(x => x.KPICategoryID == KPICategoryID);

                if (KPICategory != null)
                    DB.KPICategorys.Remove(KPICategory);

                return DB.SaveChanges() > 0 ? true : false;
            }
        }
    }
}
