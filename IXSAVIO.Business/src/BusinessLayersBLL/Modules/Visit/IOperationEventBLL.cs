/*
 * Declares two lookups: page events for a page id, and a page-visit result list for a user id.
 */
using IXSAVIO.Model.Model;
using System.Collections.Generic;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Visit
{
    public interface IOperationEventBLL
    {
        List<KHA_LoadPageEvent> LoadPageEvents(int PageId);
        List<KHA_LoadMost5PageVisit> LoadMost5PageVisit(int UserId);
    }
}
