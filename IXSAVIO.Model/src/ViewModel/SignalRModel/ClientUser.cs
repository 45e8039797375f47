/*
 * Tracks each user's open connections. A ClientUser, keyed by UserId, holds a list of
 * ConnectionDetails, and each entry pairs a connection ID with its device type.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.ViewModel.SignalRModel
{
    public class ClientUser
    {
        /// <summary>
        /// Starts with an empty list, so connections can be added without a null check.
        /// </summary>
        public ClientUser()
        {
            ConnectionsIds = new List<ConnectionDetails>();
        }
        [Key]
        public string UserId { get; set; }

        public List<ConnectionDetails> ConnectionsIds { get; set; }


    }
    public class ConnectionDetails
    {
        public ConnectionDetails(string connectionID, ConnectionDeviceType connectionDeviceType)
        {
            ConnectionID = connectionID;
            this.connectionDeviceType = connectionDeviceType;
        }
        public string ConnectionID { get; set; }
        public ConnectionDeviceType connectionDeviceType { get; set; }
    }
}
