/*
 * Wraps two stored-procedure calls, one returning the events recorded for a page and one returning
 * LoadMost5PageVisits rows for a user, each on a fresh context that is disposed when the method
 * returns.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Util;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Visit
{
    public class OperationEventBLL : IXSAVIOBaseBLL, IOperationEventBLL
    {
        public OperationEventBLL(string LabID) : base(LabID) { }
        public List<KHA_LoadPageEvent> LoadPageEvents(int PageId)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            return DB.LoadPageEvents(PageId);
        }
        public List<KHA_LoadMost5PageVisit> LoadMost5PageVisit(int UserId)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            return DB.LoadMost5PageVisits(UserId);
        }
    }
}
