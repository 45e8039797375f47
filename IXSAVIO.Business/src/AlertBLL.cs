/*
 * Reads, saves and marks alerts, each call opening its own MELMEBEXContext from the inherited
 * conString and disposing it when the using block ends. No state carries between calls, so the
 * methods can be called in any order. Exceptions from SaveChanges are caught and turned into a 0
 * result.
 */
using IXSAVIO.Model.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXSAVIO.Business
{
    public class AlertBLL: IXSAVIOBaseBLL
    {
        public AlertBLL(string LabID) : base(LabID) { }
        public List<KO_GetAllAlertsByUserID_Result>  GetAllAlerts(int UserId)
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            {
                // ToList builds the list while the context is still open, before the using block
                // disposes it.
                return context.KO_GetAllAlertsByUserID(UserId).ToList();
            }
        }
        public int SaveNewAlert(Alert model)
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            { 
                // An AlertID of 0 marks a new alert to insert; any other value updates the row
                // with that key, writing every column of model.
                if (model.AlertID==0)
                {
                context.Alerts.Add(model);
                }
                else
                {
                    context.Alerts.Update(model);
                }
                try
                {
                    // Only exactly one written row counts as success. Any other count, like any
                    // exception, yields 0, so a caller sees no difference between the two.
                    if (context.SaveChanges() == 1)
                    {
                        return model.AlertID;
                    }
                    return 0;
                }
                catch (Exception)
                {
                    return 0;
                }
             
            }
        }
        public object MarkAlertAsSeen(int alertid,string seendate)
        {
            // The text is parsed with the current culture's date rules before any context is
            // opened.
            DateTime dateTime = DateTime.Parse(seendate);
            using (MELMEBEXContext context  = new MELMEBEXContext(conString))
            {
                Alert result = context.Alerts.Where(a => a.AlertID == alertid).FirstOrDefault();
                result.AlertSeen = true;
                result.AlertSeenAt = dateTime;
                context.Alerts.Update(result);
                try
                {
                    // The number of written rows comes back boxed as an object, normally 1.
                    return context.SaveChanges();
                }
                catch (Exception)
                {

                    return 0; 
                }

            }
        }
    }
}
