/*
 * Declares one call, UpdateBackDBTask, which returns UpdateBackDB result rows.
 */
using IXSAVIO.Model.Model;
using System.Collections.Generic;

namespace IXSAVIO.Business
{
    public interface IHangFireBLL
    {
        List<UpdateBackDB_Result> UpdateBackDBTask();
    }
}
