/*
 * Keyless row for a medical device: its non-nullable id, name, a nullable Active flag and notes.
 */
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetAllMedicalDevices_Result
{
    public int MedicalDevicesID { get; set; }
    public string? MedicalDeviceName { get; set; }
    public bool? Active { get; set; }
    public string? Notes { get; set; }
}
