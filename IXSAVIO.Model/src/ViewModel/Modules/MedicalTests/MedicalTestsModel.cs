/*
 * Carries medical-test data in both directions: an inbound create-or-update request that also
 * takes the members of FixedDataInRequest, and an outbound listing row. The listing row adds
 * display names next to each department, sample type and vacutainer id.
 */
using IXSAVIO.Model.ViewModel.Requests;

namespace IXSAVIO.Model.ViewModel.Modules.MedicalTests
{
    public class CreateOrUpdateTestRequest : FixedDataInRequest
    {
        public int Id { get; set; }
        public string? TestName { get; set; }
        public string? TestShortcutName { get; set; }
        public int TestDepartmentId { get; set; }
        public int TestSampleTypeId { get; set; }
        public int TestVacutainerId { get; set; }
        public decimal PriceInMainPriceList { get; set; }
        /// <summary>
        /// Its default is false, so a request that omits isActive arrives as inactive.
        /// </summary>
        public bool isActive { get; set; }
    }

    public class GetAllMedicalTestsResponse
    {
        public int Id { get; set; }
        public string? TestName { get; set; }
        public string? TestShortcutName { get; set; }
        public int TestDepartmentId { get; set; }
        public string? TestDepartmentName { get; set; }
        public int TestSampleTypeId { get; set; }
        public string? TestSampleTypeName { get; set; }
        public int TestVacutainerId { get; set; }
        public string? TestVacutainerName { get; set; }
        /// <summary>
        /// TestSampleType is the only string here not marked nullable, yet nothing sets it, so
        /// under nullable analysis it may still be null.
        /// </summary>
        public string TestSampleType { get; set; }
        public string? TestVacutainer { get; set; }
        public decimal PriceInMainPriceList { get; set; }
        public bool isActive { get; set; }
    }
}
