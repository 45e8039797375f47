/*
 * Looks up the database connection string for a lab ID at construction and keeps it, together with
 * the ID, in public fields that derived data-access classes read.
 */
using IXSAVIO.Logger;
using IXSAVIO.Util;
using System;

namespace IXSAVIO.Notifications.Telegram
{
    public class IXSAVIOBaseBLL
    {
        public string BaseLabID = "";


        public string conString = "";
        public IXSAVIOBaseBLL(string LabID)
        {
            conString = GetConnectionStringBySystemID(LabID);
            BaseLabID = LabID;
        }

        string GetConnectionStringBySystemID(string SystemID)
        {
            // Every construction writes this entry.
            IXSAVIOLogger.LogError("Get Connection String For System ID : " + SystemID);

            return IXSAVIOHelperUtilities.GetValueOfColumnBySeystemSecretID("SystemConectionString", SystemID);
        }
    }
}
