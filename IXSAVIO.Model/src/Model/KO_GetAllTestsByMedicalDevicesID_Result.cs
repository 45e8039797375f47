using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
/// <summary>
/// Same columns as the device by test code row, here keyed by device id.
/// </summary>
[Keyless]
public class KO_GetAllTestsByMedicalDevicesID_Result
{
    public int MedicalDevicesID { get; set; }
    public string? MedicalDeviceName { get; set; }
    public string? TestCap { get; set; }
    public int TestCode { get; set; }
}
