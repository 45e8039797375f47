/*
 * Serves as the base for the business classes, turning a lab ID into the connection string every
 * derived class hands to MELMEBEXContext.
 */
using IXSAVIO.Logger;
using IXSAVIO.Model.Model;
using IXSAVIO.Util;
using System;

namespace IXSAVIO.Business
{
    public class IXSAVIOBaseBLL
    {
        public string BaseLabID = "";
        public string conString = "";
        public IXSAVIOBaseBLL(string LabID)
        {
            conString = this.GetConnectionStringBySystemID(LabID);
            BaseLabID = LabID;
        }
        /// <summary>
        /// Logs the system ID, then reads the SystemConectionString column for that ID through the
        /// helper utilities.
        /// </summary>
        string GetConnectionStringBySystemID(string SystemID)
        {
            IXSAVIOLogger.LogError("Get Connection String For System ID : " + SystemID);
            return IXSAVIOHelperUtilities.GetValueOfColumnBySeystemSecretID("SystemConectionString", SystemID);
        }
    }

}
