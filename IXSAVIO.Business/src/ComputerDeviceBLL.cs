/*
 * Registers computer devices, marks them active and lists them, each step through its own
 * MELMEBEXContext on the lab's connection string.
 */
using IXSAVIO.Model.Model;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace IXSAVIO.Business
{
    public class ComputerDeviceBLL : IXSAVIOBaseBLL
    {
        public ComputerDeviceBLL(string LabID) : base(LabID)
        {
        }
        public bool AddNewComputerDevice(ComputerDevice model)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                DB.ComputerDevices.Add(model);

                // The save count is not checked, so the method returns true after any save that
                // does not throw; a failing save throws instead of returning false.
                DB.SaveChanges();

                return true;

            }
        }

        public bool SetComputerDeviceAsActve(int ComputerDeviceID)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                // Sets IsActive and returns false when the device is missing or already active,
                // since in both cases no row changes.
                var model = DB.ComputerDevices.FirstOrDefault(x => x.ID == ComputerDeviceID);

                if (model != null)
                {
                    model.IsActive = true;
                    var result = DB.SaveChanges();
                    return result > 0;
                }
                else
                {
                    return false;
                }
            }
        }

        public List<ComputerDevice> GetAllComputerDevices()
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                return DB.ComputerDevices.ToList();
            }
        }

        public void SelectUserOnComputerDevice(int UserId, int ComputerDeviceID)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                var Computer = DB.ComputerDevices.FirstOrDefault(x => x.ID == ComputerDeviceID);

            }
            
        }

    }
}
