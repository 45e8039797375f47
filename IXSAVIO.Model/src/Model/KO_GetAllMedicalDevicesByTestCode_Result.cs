/*
 * Keyless row pairing a medical device id and name with one TestCode and TestCap; both ids are
 * non-nullable.
 */
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetAllMedicalDevicesByTestCode_Result
{
    public int MedicalDevicesID { get; set; }
    public string? MedicalDeviceName { get; set; }
    public string? TestCap { get; set; }
    public int TestCode { get; set; }
}
