using IXSAVIO.Model.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace IXSAVIO.Model.Migrations
{
    [DbContext(typeof(MELMEBEXContext))]
    [Migration("20230307081903_init")]
    public partial class init : Migration
    {
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "AdminComment");

            migrationBuilder.DropTable(
                name: "Alert");

            migrationBuilder.DropTable(
                name: "Antibiotic");

            migrationBuilder.DropTable(
                name: "CallCenter");

            migrationBuilder.DropTable(
                name: "CallCenterCallLevel");

            migrationBuilder.DropTable(
                name: "CallCenterDetail");

            migrationBuilder.DropTable(
                name: "CallCenterQuestion");

            migrationBuilder.DropTable(
                name: "CardQueue");

            migrationBuilder.DropTable(
                name: "CASHERS");

            migrationBuilder.DropTable(
                name: "Category");

            migrationBuilder.DropTable(
                name: "CategoryRoles");

            migrationBuilder.DropTable(
                name: "cbcprotocolx");

            migrationBuilder.DropTable(
                name: "ClinicClinicTypes");

            migrationBuilder.DropTable(
                name: "ClinicDoctorClinicss");

            migrationBuilder.DropTable(
                name: "ClinicDoctorProfiles");

            migrationBuilder.DropTable(
                name: "ClinicInputTypes");

            migrationBuilder.DropTable(
                name: "ClinicPageTypes");

            migrationBuilder.DropTable(
                name: "ClinicSkelton");

            migrationBuilder.DropTable(
                name: "ClinicSkeltonAnswerss");

            migrationBuilder.DropTable(
                name: "ComputerDevices");

            migrationBuilder.DropTable(
                name: "CustomerComplaint");

            migrationBuilder.DropTable(
                name: "CustomerDataChangeRequset");

            migrationBuilder.DropTable(
                name: "CustomerHomeVistRequest");

            migrationBuilder.DropTable(
                name: "CUSTOMERS");

            migrationBuilder.DropTable(
                name: "Deels");

            migrationBuilder.DropTable(
                name: "departs");

            migrationBuilder.DropTable(
                name: "Doctors");

            migrationBuilder.DropTable(
                name: "DoctorSpec");

            migrationBuilder.DropTable(
                name: "Drawer");

            migrationBuilder.DropTable(
                name: "DynamicForms");

            migrationBuilder.DropTable(
                name: "DynamicReports");

            migrationBuilder.DropTable(
                name: "EmployeeKPIDetails");

            migrationBuilder.DropTable(
                name: "EmployeeKPIs");

            migrationBuilder.DropTable(
                name: "Employees");

            migrationBuilder.DropTable(
                name: "FaceBookPosts");

            migrationBuilder.DropTable(
                name: "issueTracker");

            migrationBuilder.DropTable(
                name: "issueTrackerDetails");

            migrationBuilder.DropTable(
                name: "KPICategory");

            migrationBuilder.DropTable(
                name: "KPICategoryItems");

            migrationBuilder.DropTable(
                name: "ListOfString");

            migrationBuilder.DropTable(
                name: "Machines");

            migrationBuilder.DropTable(
                name: "Marquee");

            migrationBuilder.DropTable(
                name: "MarqueeDetails");

            migrationBuilder.DropTable(
                name: "MedicalDevices");

            migrationBuilder.DropTable(
                name: "MedicalDevicesTests");

            migrationBuilder.DropTable(
                name: "Membership");

            migrationBuilder.DropTable(
                name: "MessageQueue");

            migrationBuilder.DropTable(
                name: "OperationLog");

            migrationBuilder.DropTable(
                name: "Orders");

            migrationBuilder.DropTable(
                name: "OUTASF");

            migrationBuilder.DropTable(
                name: "PagePermissions");

            migrationBuilder.DropTable(
                name: "Pages");

            migrationBuilder.DropTable(
                name: "PatientResult");

            migrationBuilder.DropTable(
                name: "PatientResultTestConfiguration");

            migrationBuilder.DropTable(
                name: "PaymentCategory");

            migrationBuilder.DropTable(
                name: "PAYMENTS");

            migrationBuilder.DropTable(
                name: "Permission");

            migrationBuilder.DropTable(
                name: "PermissionGroups");

            migrationBuilder.DropTable(
                name: "PermissionGroupsDetail");

            migrationBuilder.DropTable(
                name: "Post");

            migrationBuilder.DropTable(
                name: "Pranches");

            migrationBuilder.DropTable(
                name: "prices");

            migrationBuilder.DropTable(
                name: "prices_det");

            migrationBuilder.DropTable(
                name: "PullSecondTests");

            migrationBuilder.DropTable(
                name: "PushEmails");

            migrationBuilder.DropTable(
                name: "QuickCodeFC");

            migrationBuilder.DropTable(
                name: "RECIVED");

            migrationBuilder.DropTable(
                name: "ReciverEmail");

            migrationBuilder.DropTable(
                name: "ReportGroups");

            migrationBuilder.DropTable(
                name: "ReportGroupTests");

            migrationBuilder.DropTable(
                name: "REQ");

            migrationBuilder.DropTable(
                name: "REQDET");

            migrationBuilder.DropTable(
                name: "RESULT");

            migrationBuilder.DropTable(
                name: "ResultHisto");

            migrationBuilder.DropTable(
                name: "ResultPictures");

            migrationBuilder.DropTable(
                name: "Roles");

            migrationBuilder.DropTable(
                name: "RPTS");

            migrationBuilder.DropTable(
                name: "S_Company");

            migrationBuilder.DropTable(
                name: "S_Departments");

            migrationBuilder.DropTable(
                name: "S_Items");

            migrationBuilder.DropTable(
                name: "S_ItemStockHistory");

            migrationBuilder.DropTable(
                name: "S_Operations");

            migrationBuilder.DropTable(
                name: "S_OperationsDetails");

            migrationBuilder.DropTable(
                name: "S_Store");

            migrationBuilder.DropTable(
                name: "S_Unite");

            migrationBuilder.DropTable(
                name: "samples");

            migrationBuilder.DropTable(
                name: "SamplesExcludedFromASFReport");

            migrationBuilder.DropTable(
                name: "SERVICES");

            migrationBuilder.DropTable(
                name: "Settings");

            migrationBuilder.DropTable(
                name: "sysdiagrams");

            migrationBuilder.DropTable(
                name: "SystemTables");

            migrationBuilder.DropTable(
                name: "TConfig");

            migrationBuilder.DropTable(
                name: "Tenders");

            migrationBuilder.DropTable(
                name: "TestGroup");

            migrationBuilder.DropTable(
                name: "Testgroups");

            migrationBuilder.DropTable(
                name: "TestGroupTests");

            migrationBuilder.DropTable(
                name: "TestReference");

            migrationBuilder.DropTable(
                name: "Tests");

            migrationBuilder.DropTable(
                name: "TestsExcludedFromTestPrice");

            migrationBuilder.DropTable(
                name: "TestUnitType");

            migrationBuilder.DropTable(
                name: "titels");

            migrationBuilder.DropTable(
                name: "Unites");

            migrationBuilder.DropTable(
                name: "UserFaceBook");

            migrationBuilder.DropTable(
                name: "UserPermissions");

            migrationBuilder.DropTable(
                name: "users");

            migrationBuilder.DropTable(
                name: "vacutianers");

            migrationBuilder.DropTable(
                name: "Versions");

            migrationBuilder.DropTable(
                name: "WaitingCustomer");
        }
    }
}
