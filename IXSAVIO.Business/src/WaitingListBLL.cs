/*
 * Manages the reception waiting list. It lists waiting customers, inserts or edits entries, and
 * deactivates entries instead of removing their rows. CheckOnCustomerInWaitingList passes each row
 * returned by KO_CheckCustomerWaitingList for a customer name to FireAction, which builds a
 * message text and branches on that row's ActionType.
 */
using IXSAVIO.Logger;
using IXSAVIO.Model.Model;
using IXSAVIO.Util;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace IXSAVIO.Business
{
    /// <summary>
    /// Data access for the reception waiting list. Each method opens its own MELMEBEXContext on the
    /// base class connection string and disposes it before returning.
    /// </summary>
    public class WaitingListBLL : IXSAVIOBaseBLL
    {
        string _LabID = "";
        public WaitingListBLL(string LabID) : base(LabID)
        {
            this._LabID = LabID;

        }
        public List<KO_GetAllWaitingCustomers_Result> GetAllWaitingCustomersList()
        {
            using (var ent = new MELMEBEXContext(this.conString))
            {
                return ent.KO_GetAllWaitingCustomers().ToList();
            }
        }

        public object SaveNewWaitingCustomer(WaitingCustomer WC)
        {
            using (var ent = new MELMEBEXContext(this.conString))
            {
                // An ID of 0 means a new entry, which is added as active. Otherwise the stored row
                // is loaded by key and only the listed fields are copied onto it, so its other
                // columns keep their stored values.
                if(WC.WaitingCustomerID== 0)
                {
                    WC.isActive = true;
                    ent.WaitingCustomers.Add(WC);
                }else
                {
                    var w = ent.WaitingCustomers.Find(WC.WaitingCustomerID);
                    w.iSCustomerComeBefor = WC.iSCustomerComeBefor;
                    w.Custcode = WC.Custcode;
                    w.Custname = WC.Custname;
                    w.ActionType = WC.ActionType;
                    // Editing an entry also makes it active again if it had been deactivated.
                    w.isActive = true;
                }

                ent.SaveChanges();
                // Returns the object passed in; for an insert, EF sets its generated key during
                // SaveChanges.
                return WC;

            }
        }

        /// <summary>
        /// Sets isActive to false rather than removing the row and returns the count of rows saved.
        /// </summary>
        public int DeleteaitingCustomer(int WCID)
        {
            using (var ent = new MELMEBEXContext(this.conString))
            {
                var WC = ent.WaitingCustomers.Find(WCID);
                WC.isActive = false;
               return  ent.SaveChanges();


            }
        }

        public void CheckOnCustomerInWaitingList(string CutomerName)
        {
            using (var ent = new MELMEBEXContext(this.conString))
            {
                var WLCustomer =  ent.KO_CheckCustomerWaitingList(CutomerName);
                // Each matching row goes to FireAction, which opens its own separate context.
                foreach (var WC in WLCustomer)
                {
                    this.FireAction(WC);
                }


            }
        }

        public string FireAction(KO_CheckCustomerWaitingList_Result WC)
        {
            using (var ent = new MELMEBEXContext(this.conString))
            {
                string msg = "Customer " + WC.CustName + " is Now In Reception ";
                // ActionType is compared case-sensitively against the listed channel names. A
                // value matching none of them passes through the switch, and the method still
                // returns Success.
                switch (WC.ActionType)
                {
                    case "all":
                        break;
                    case "email":
                        break;
                    case "sms":
                        break;
                    case "notification":
                        break;
                    case "telegram":
                        break;
                    case "whatsapp":
                        break;
                    case "facebook":
                        break;
                }
                return "Success";

            }
        }

    }


}
