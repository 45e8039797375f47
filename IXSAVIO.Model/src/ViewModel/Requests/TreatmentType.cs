/*
 * Three treatment kinds, valued 0, 1 and 2 in declaration order.
 */
namespace IXSAVIO.Model.ViewModel.Requests
{
    public enum TreatmentType
    {
        Acutecot,
        LongtermTreatment,
        ChronicIndicationTreatment,
    }
}
