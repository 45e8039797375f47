/*
 * Maintains medical devices and their links to test codes, and reads device test results through
 * query calls on the context. Each method opens and disposes its own context, so nothing is shared
 * between calls. A device is saved by its ID, where 0 inserts and any other value updates, and a
 * device is removed only by clearing Active. Device-test links are rows in MedicalDevicesTests:
 * they are added or removed one pair at a time, or a device's whole set is replaced at once.
 */
using IXSAVIO.Model.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXSAVIO.Business
{
    public class MedicalDevicesBLL: IXSAVIOBaseBLL
    {
        public MedicalDevicesBLL(string LabID) : base(LabID) {  }


        public List<KO_GetAllMedicalDevicesTestResult_Result> GetAllMedicalDevicesTestResult(int pid, DateTime dateFrom, DateTime dateTo, int medicalDeviceID)
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            {
                // medicalDeviceID is passed first and pid last, the reverse of this method's
                // parameter order. The context method's own signature decides what each position
                // means.
                return context.KO_GetAllMedicalDevicesTestResult(medicalDeviceID, dateFrom, dateTo, pid).ToList();
            }
        }

        public string UpdateAllBeforeMedicalDevicesTestsResults(int pid, DateTime dateFrom, DateTime dateTo, int medicalDeviceID)
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            {
                // ToString turns whatever the call returns into text. Here the arguments keep this
                // method's own order.
                return context.KO_UpdateAllBeforeMedicalDevicesTestsResults(pid, dateFrom, dateTo, medicalDeviceID).ToString();
            }
        }

        public List<KO_GetAllMedicalDevices_Result> GetAllMedicalDevices()
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            {
                return context.KO_GetAllMedicalDevices().ToList();
            }
        }

        public List<KO_GetAllTestsByMedicalDevicesID_Result> GetAllTestsByMedicalDevices(int DeviceID)
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            {
                return context.KO_GetAllTestsByMedicalDevicesID(DeviceID).ToList();
            }
        }

        public List<KO_GetAllMedicalDevicesByTestCode_Result> GetAllMedicalDevicesByTestCode(int TestCode)
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            {
                 return context.KO_GetAllMedicalDevicesByTestCode(TestCode).ToList();
            }
        }

        public int SaveMedicalDevice(MedicalDevice model)
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            {
                // A MedicalDevicesID of 0 means a new device to insert; any other value updates
                // the row with that key, writing every column of model.
                if (model.MedicalDevicesID == 0)
                {
                    context.MedicalDevices.Add(model);
                }
                else
                {
                    context.MedicalDevices.Update(model);
                }
                try
                {
                    // Only one written row counts as success and gives back the device ID. Any
                    // other count, or an exception, returns 0.
                    if (context.SaveChanges() == 1)
                    {
                        return model.MedicalDevicesID;
                    }
                    return 0;
                }
                catch (Exception)
                {
                    return 0;
                }

            }
        }

  
        public int AddTestOnMedicalDevice(int TestCode, int DeviceId)
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            { 
                    // The pair is inserted without checking for an existing link. A duplicate
                    // therefore either adds a second row or makes SaveChanges throw, depending on
                    // the table's keys, and no exception is caught here.
                    context.MedicalDevicesTests.Add(new MedicalDevicesTest() {MedicalDevicesID = DeviceId , TestCode =TestCode });
                return context.SaveChanges();
            }
        }


        public int DeleteTestFromMedicalDevice(int TestCode, int DeviceId)
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            {
                // Null when the pair is not linked: nothing is removed.
                var res= context.MedicalDevicesTests.Where(x => x.MedicalDevicesID == DeviceId && x.TestCode == TestCode ).FirstOrDefault();
                if (res == null)
                    return 0;
                context.MedicalDevicesTests.Remove(res);
                // Returns 1 when the link was removed.
                return context.SaveChanges();
            }
        }


        //Medical_device
        public int DeleteMedicalDevice(int deviceID)
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            {
                var result = context.MedicalDevices.Find(deviceID);
                // Find returns null for an unknown ID: nothing is deleted.
                if (result == null)
                    return 0;
                // The row is kept and only Active is set to false, so the device's test links stay
                // in place.
                result.Active = false;

                try
                {
                    if (context.SaveChanges() == 1)
                    {
                        return deviceID;
                    }
                    return 0;
                }
                catch (Exception)
                {
                    return 0;
                }

            }
        }
        /// <summary>
        /// Replaces a device's whole test list: existing links are removed and the given codes
        /// added in one SaveChanges. For example, a device linked to codes 1 and 2, given the list
        /// [3, 4], loses two rows and gains two, so the method returns 4.
        /// </summary>
        public object SaveListOfTestCodeOnMedicalDeviceDevice(int deviceID,List<int> testCodes)
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            {

                // An empty list ends the same way as null: every link is removed and none is
                // added.
                if (testCodes != null)
                {
                    List <MedicalDevicesTest> deletetestcodes = context.MedicalDevicesTests.Where(x => x.MedicalDevicesID == deviceID).ToList();
                    context.MedicalDevicesTests.RemoveRange(deletetestcodes);
                    List<MedicalDevicesTest> newtestcodes = new List<MedicalDevicesTest>();
                    for (int i = 0; i < testCodes.Count; i++)
                    {
                        newtestcodes.Add(new MedicalDevicesTest() { MedicalDevicesID = deviceID, TestCode = testCodes[i] });
                    }
                    context.MedicalDevicesTests.AddRange(newtestcodes);
                }
                else
                {
                    List<MedicalDevicesTest> deletetestcodes = context.MedicalDevicesTests.Where(x => x.MedicalDevicesID == deviceID).ToList();
                    context.MedicalDevicesTests.RemoveRange(deletetestcodes);
                }
                
                   // The count covers the deleted and the inserted rows together.
                   return context.SaveChanges();
               
            }
        }


    }
}
