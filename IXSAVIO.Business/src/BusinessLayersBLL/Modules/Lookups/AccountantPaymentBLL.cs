/*
 * Reads, deletes, edits and adds payment rows, with each method opening and disposing its own
 * context. Adding a payment numbers it per calendar year: the serial continues from the highest
 * serial stored for the current year, and the document id joins the year, the branch and the
 * serial. Edits find the row by DOCID, deletes find it by primary key, and each write returns the
 * row count from SaveChangesAsync.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups
{
    public class AccountantPaymentBLL : IXSAVIOBaseBLL, IAccountantPaymentBLL
    {
        public AccountantPaymentBLL(string LabID) : base(LabID)
        {

        }
        public List<KO_PaymentsDetail_Result> LoadPaymentsInRange(DateRangeWithBranch model)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // ToList runs the query and reads every row before the using declaration disposes the
            // context at the end of the method.
            return DB.KO_PaymentsDetail(model.DateFrom, model.DateTo, model.BranchId).ToList();
        }


        public async Task<int> DeletePayment(DeletePaymentRequest model)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);

            PAYMENT payment = await DB.PAYMENTS.FindAsync(model.PaymentId);
            // A missing id returns 0 without writing to the database; otherwise the result is the
            // number of rows SaveChangesAsync wrote.
            if (payment == null) return 0;
            DB.PAYMENTS.Remove(payment);
            return await DB.SaveChangesAsync();
        }

        public async Task<int> UpdatePayment(UpdatePaymentRequest model,int userid)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);

            // FirstAsync throws InvalidOperationException when no row has this DOCID, so a missing
            // id ends in an exception here, not in 0 as in DeletePayment.
            PAYMENT payment = await DB.PAYMENTS.Where(p => p.DOCID == model.PaymentId).FirstAsync();
            payment.COMMENT = model.PaymentComment;
            payment.THEVALUE = model.Value;
            payment.MODIFY_AT = model.ClientDateTime;
            payment.MODIFY_BY = userid;
            payment.PaymentCategoryID = model.PaymentCategoryID;
            return await DB.SaveChangesAsync();
        }

        public async Task<int> AddNewPayment(AddNewPaymentRequest model,int userid)
        {
            #region SERIAL #
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // The serial is read and the payment added in one serializable transaction, so two
            // payments added at once cannot take the same serial.
            using var transaction = await DB.Database.BeginTransactionAsync(IsolationLevel.Serializable);
            // Fields not taken from the request are fixed codes. cyear comes from the server
            // clock, while DOCDATE and CREATED_AT use the client's time.
            PAYMENT paymeny = new PAYMENT()
            {
                DOCID = null,
                SERIAL = 0,
                BANKID = 0,
                BOXID = 0,
                COMMENT = model.PaymentComment,
                CREATED_AT = model.ClientDateTime,
                CREATED_BY = userid,
                DrawerID = model.DrawerId,
                PID = model.BranchId,
                THEVALUE = model.Value,
                DEELID = 0,
                cyear = DateTime.Now.Year,
                DOCDATE = model.ClientDateTime,
                DOCTYPE = 8,
                EMPID = 0,
                EXPID = 1,
                LABID = 0,
                SAVEID = 1,
                TRTYPE = 2,
                SLSID = 0,
                VENID = 0,
                PaymentCategoryID=model.PaymentCategoryID
            };

            // An empty table starts numbering at 1. Otherwise the serial follows the current
            // year's highest serial, and restarts at 1 when that year has no payments yet.
            PAYMENT firstOrDefaultPayment = await DB.PAYMENTS.FirstOrDefaultAsync();
            if (firstOrDefaultPayment != null)
            {

                PAYMENT pmnt = await DB.PAYMENTS.Where(x => x.cyear == DateTime.Now.Year).OrderByDescending(p => p.SERIAL).FirstOrDefaultAsync();
                   

                if (pmnt != null && (pmnt.cyear == paymeny.cyear))
                {
                    paymeny.SERIAL = pmnt.SERIAL + 1;
                }
                else
                {
                    paymeny.SERIAL = 1;
                }

            }
            else
            {
                paymeny.SERIAL = 1;
            }

            // Example: PID 3 and SERIAL 12 give the year's digits followed by "03" and "12". The
            // "00" format pads a one-digit branch but leaves wider branch ids unchanged.
            paymeny.DOCID = paymeny.cyear + paymeny.PID.ToString("00") + paymeny.SERIAL.ToString();
            #endregion SERIAL
            DB.PAYMENTS.Add(paymeny);
            int saved = await DB.SaveChangesAsync();
            await transaction.CommitAsync();
            return saved;
        }
    }
}
