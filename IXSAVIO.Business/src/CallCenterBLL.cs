/*
 * Manages call-center follow-ups: it lists calls by branch, date range and status, records or
 * edits per-question answers, closes a call and maintains the question catalogue. Each method uses
 * a short-lived MELMEBEXContext, so entities are loaded and saved within a single call. Writes
 * return true only when SaveChanges reports changed rows. The exception is FinishCallCenterVisit,
 * which returns true whenever the call exists.
 */
using IXSAVIO.Logger;
using IXSAVIO.Model.Model;
using IXSAVIO.Util;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace IXSAVIO.Business
{
    public class CallCenterBLL : IXSAVIOBaseBLL
    {

        public CallCenterBLL(string labId) : base(labId)
        {

        }

        public List<KO_GetAllCallCenterBeRange_Result> KO_GetAllCallCenterBeRange(int branchId, DateTime dateFrom, DateTime dateTo, int callFinished, int callSatisfactionLevel)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                // Forwards all five filters to KO_GetAllCallCenterBeRange and materializes the
                // rows before the context is disposed.
                return DB.KO_GetAllCallCenterBeRange(branchId, dateFrom, dateTo, callFinished, callSatisfactionLevel).ToList();
            }
        }

        /// <summary>
        /// Upserts one answer keyed by the pair of CallCenterQuestionID and CallCenterID. An
        /// existing row gets only its QuestionAnswer replaced; otherwise the whole model is
        /// inserted as a new detail row. Returns false when the new answer equals the stored one,
        /// because no row changes.
        /// </summary>
        public bool AddAnswer(CallCenterDetail model)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                var detail = DB.CallCenterDetails.FirstOrDefault(z => z.CallCenterQuestionID == model.CallCenterQuestionID && z.CallCenterID == model.CallCenterID);

                if (detail != null)
                {
                    detail.QuestionAnswer = model?.QuestionAnswer;
                    return DB.SaveChanges() > 0;

                }
                else
                {
                    DB.CallCenterDetails.Add(model);
                    return DB.SaveChanges() > 0;

                }

            }
        }

        /// <summary>
        /// Edits by CallCenterDetailID, copying the answer and satisfaction level. Returns false
        /// when the ID is unknown or when neither value differs from what is stored.
        /// </summary>
        public bool EditAnswer(CallCenterDetail model)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                var detail = DB.CallCenterDetails.FirstOrDefault(m => m.CallCenterDetailID == model.CallCenterDetailID);
                if (detail == null)
                    return false;
                detail.QuestionAnswer = model.QuestionAnswer;
                detail.QuestionSatisfactionLevel = model.QuestionSatisfactionLevel;


                return DB.SaveChanges() > 0;

            }
        }

        /// <summary>
        /// Returns true whenever the call exists, even if it was already finished and the save
        /// changed nothing.
        /// </summary>
        public bool FinishCallCenterVisit(int callCenterId)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                var callCenter = DB.CallCenters.FirstOrDefault(x => x.CallCenterID == callCenterId);

                if (callCenter != null)
                {
                    callCenter.CallFinished = true;
                    DB.SaveChanges();
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public List<CallCenterQuestion> GetallCallCenterQuestions()
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                return DB.CallCenterQuestions.ToList();
            }
        }

        public bool AddCallCenterQuestion(CallCenterQuestion model)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                DB.CallCenterQuestions.Add(model);

                // Returns true when the insert of the supplied question saved a row.
                return DB.SaveChanges() > 0;

            }
        }

        public bool DeleteCallCenterQuestion(int callCenterQuestionId)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                        // Removes the question row outright rather than flagging it, and returns
                        // false when no question has this ID.
                        var callCenterModel = DB.CallCenterQuestions.FirstOrDefault(x => x.CallCenterQuestionID == callCenterQuestionId);

                         if(callCenterModel!= null)
                        {
                    DB.CallCenterQuestions.Remove(callCenterModel);
                    return DB.SaveChanges() > 0;

                }
                        else
                        {
                    return false;
                }



            }
        }

        public bool UpdateCallCenterQuestion(CallCenterQuestion model)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                // Copies the call level, body and six default answers onto the stored question,
                // leaving other columns untouched. Returns false when the question is missing or
                // when every copied value already matched.
                var callCenterModel = DB.CallCenterQuestions.FirstOrDefault(x => x.CallCenterQuestionID == model.CallCenterQuestionID);
                if (callCenterModel == null)
                    return false;

                callCenterModel.CallCenterCallLevelID = model.CallCenterCallLevelID;
                callCenterModel.QuestionBody = model.QuestionBody;
                callCenterModel.QuestionDefaultAnswer1 = model.QuestionDefaultAnswer1;
                callCenterModel.QuestionDefaultAnswer2 = model.QuestionDefaultAnswer2;
                callCenterModel.QuestionDefaultAnswer3 = model.QuestionDefaultAnswer3;
                callCenterModel.QuestionDefaultAnswer4 = model.QuestionDefaultAnswer4;
                callCenterModel.QuestionDefaultAnswer5 = model.QuestionDefaultAnswer5;
                callCenterModel.QuestionDefaultAnswer6 = model.QuestionDefaultAnswer6;


            return DB.SaveChanges() > 0;

            }
        }


    }
}
