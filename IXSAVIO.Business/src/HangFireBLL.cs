/*
 * Runs the UpdateBackDBTask database routine for one lab and returns its result rows.
 */
using IXSAVIO.Model.Model;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;

namespace IXSAVIO.Business
{
    public class HangFireBLL : IXSAVIOBaseBLL
    {

        public HangFireBLL(string LabID) : base(LabID)
        {

        }




        public List<UpdateBackDB_Result> UpdateBackDBTask()
        {




            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {

                // Blocks on .Result so the rows arrive before the context is disposed.
                var data = DB.UpdateBackDBTask().Result;


                return data;

            }

        }



    }
}
