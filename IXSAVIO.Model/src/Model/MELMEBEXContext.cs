/*
 * Gives the rest of the program one EF Core context that both maps the lab tables and runs the
 * lab's stored procedures. Options come from one of three constructors: the shared static
 * connection string, a per-instance string, or options the caller built; the first two also switch
 * on lazy-loading proxies. Procedures that take only scalar values run through FromSqlInterpolated
 * against result-shaped sets and are read straight into lists. Procedures that need table-valued
 * parameters get DataTables built here, which go with this context's connection string to
 * EKOSQLConnection, so those calls bypass this context's connection and change tracker. A single
 * instance must finish one query, sync or awaited, before the next one starts.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Proxies;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Console;
using System.Threading.Tasks;
using IXSAVIO.Util;
using IXSAVIO.Helper.Extensions;
using System.Data.SqlClient;
using System.Data;
using IXSAVIO.Model.ViewModel.Requests;



namespace IXSAVIO.Model.Model
{
    /// <summary>
    /// Context for the lab database. It maps the tables as DbSets and wraps the stored procedures
    /// used for reports, dashboards, searches, price lookups and messaging lists.
    /// </summary>
    public class MELMEBEXContext : DbContext
    {
        /// <summary>
        /// Static, so one value is shared by every context built through the parameterless
        /// constructor. It must be assigned before the first such context is created.
        /// </summary>
        public static string ConnectionString { get; set; }
        /// <summary>
        /// The static ConnectionString is read here, when the context is created. Assigning a new
        /// value later affects only contexts built after that. Options come from GetOptions, so
        /// lazy loading is on.
        /// </summary>
        public MELMEBEXContext()
        : base(GetOptions(ConnectionString)) { }
        /// <summary>
        /// Builds the same options as the parameterless constructor from the given string and
        /// leaves the static ConnectionString untouched, so contexts for different databases can
        /// exist side by side.
        /// </summary>
        public MELMEBEXContext(string conString)
       : base(GetOptions(conString))
        { }
        /// <summary>
        /// Takes options exactly as supplied and skips GetOptions. Lazy-loading proxies are
        /// therefore active only if the caller enabled them on these options.
        /// </summary>
        public MELMEBEXContext(DbContextOptions<MELMEBEXContext> options)
            : base(options)
        {
        }
        /// <summary>
        /// A fresh options object is built for every context, but EF Core caches the built model
        /// per context type, so OnModelCreating runs once per process rather than once per
        /// instance. Each of the three builder calls registers its own setting, so their order in
        /// the chain does not change the result.
        /// </summary>
        private static DbContextOptions GetOptions(string connectionString)
        {
            // Lazy-loading proxies are turned on here, so navigation properties on mapped entities
            // must be virtual, or model building fails when the context is first used.
            // An entity read from a context that is already disposed (and then serialized, e.g. into a log) reads its
            // lazy navigations as null instead of throwing.
            return new DbContextOptionsBuilder().ConfigureWarnings(w => w.Ignore(Microsoft.EntityFrameworkCore.Diagnostics.CoreEventId.LazyLoadOnDisposedContextWarning)).UseLazyLoadingProxies().UseSqlServer(connectionString).Options;
        }

        /// <summary>
        /// By EF Core convention each DbSet maps to a table named after the property unless the
        /// entity class or OnModelCreating says otherwise. For example, KPICategorys maps to a
        /// table called KPICategorys. Entities not configured below get their keys by convention or
        /// by annotation.
        /// </summary>
        public virtual DbSet<EmployeeKPIDetail> EmployeeKPIDetails { get; set; }
        public virtual DbSet<EmployeeKPI> EmployeeKPIs { get; set; }
        public virtual DbSet<Employee> Employees { get; set; }
        public virtual DbSet<KPICategoryItem> KPICategoryItems { get; set; }
        public virtual DbSet<KPICategory> KPICategorys { get; set; }
        public virtual DbSet<VisitDisountDetails> VisitDisountDetails { get; set; }
        public virtual DbSet<PaymentCategory> PaymentCategories { get; set; }
        public virtual DbSet<UserDeletedVisits> UserDeletedVisits { get; set; }
        public virtual DbSet<MessageQueue> MessageQueues { get; set; }
        public virtual DbSet<CardQueue> CardQueues { get; set; }
        public virtual DbSet<AdminComment> AdminComments { get; set; }
        public virtual DbSet<Alert> Alerts { get; set; }
        public virtual DbSet<Antibiotic> Antibiotics { get; set; }
        public virtual DbSet<CASHER> CASHERS { get; set; }
        public virtual DbSet<CasherPoint> CasherPoints { get; set; }
        public virtual DbSet<Category> Categories { get; set; }
        public virtual DbSet<CategoryRole> CategoryRoles { get; set; }
        public virtual DbSet<cbcprotocolx> cbcprotocolxes { get; set; }
        public virtual DbSet<CUSTOMER> CUSTOMERS { get; set; }
        public virtual DbSet<CustomerAdditionalData> CustomerAdditionalDatas { get; set; }
        public virtual DbSet<Deel> Deels { get; set; }
        /// <summary>
        /// The property is spelled TestDapartments. The departs alias further down returns this
        /// same set, and Test.TestDepartment links to its rows.
        /// </summary>
        public virtual DbSet<TestDepartment> TestDapartments { get; set; }
        public virtual DbSet<Doctor> Doctors { get; set; }
        public virtual DbSet<DoctorSpec> DoctorSpecs { get; set; }
        public virtual DbSet<DynamicForm> DynamicForms { get; set; }
        public virtual DbSet<DynamicReport> DynamicReports { get; set; }
        public virtual DbSet<Machine> Machines { get; set; }
        public virtual DbSet<issueTracker> issueTrackers { get; set; }
        public virtual DbSet<issueTrackerDetail> issueTrackerDetails { get; set; }
        public virtual DbSet<Marquee> Marquees { get; set; }
        public virtual DbSet<MarqueeDetail> MarqueeDetails { get; set; }

        public virtual DbSet<MedicalDevice> MedicalDevices { get; set; }
        public virtual DbSet<MedicalDevicesTest> MedicalDevicesTests { get; set; }
        public virtual DbSet<OperationLog> OperationLogs { get; set; }
        public virtual DbSet<Order> Orders { get; set; }
        public virtual DbSet<OUTASF> OUTASFs { get; set; }
        public virtual DbSet<PagePermission> PagePermissions { get; set; }
        public virtual DbSet<Page> Pages { get; set; }
        public virtual DbSet<PatientResult> PatientResults { get; set; }
        public virtual DbSet<PatientResultTestConfiguration> PatientResultTestConfigurations { get; set; }
        public virtual DbSet<PAYMENT> PAYMENTS { get; set; }
        public virtual DbSet<A_Permission> A_Permissions { get; set; }
        public virtual DbSet<PermissionGroup> PermissionGroups { get; set; }
        public virtual DbSet<PermissionGroupsDetail> PermissionGroupsDetails { get; set; }
        public virtual DbSet<Post> Posts { get; set; }
        /// <summary>
        /// Branch rows are reached through the property Pranches, which is also their default table
        /// name by convention.
        /// </summary>
        public virtual DbSet<Branch> Pranches { get; set; }
        public virtual DbSet<DealExcludedFromStatistics> DealExcludedFromStatistics { get; set; }
        public virtual DbSet<PriceList> PriceLists { get; set; }
        public virtual DbSet<PricesDetails> PricesDetails { get; set; }
        // The old names (SettingsBLL) of the same tables.
        public DbSet<PriceList> prices => PriceLists;
        /// <summary>
        /// Like prices, this alias only returns the existing set object, so queries and Add calls
        /// through prices_det and PricesDetails share one change tracker and one table.
        /// </summary>
        public DbSet<PricesDetails> prices_det => PricesDetails;
        /// <summary>
        /// departs returns TestDapartments, declared above. As with the other aliases, nothing is
        /// copied.
        /// </summary>
        public DbSet<TestDepartment> departs => TestDapartments;
        /// <summary>
        /// samples and vacutianers read sets declared further down. This works because an
        /// expression-bodied property is evaluated only when it is read, after the DbContext
        /// constructor has filled every DbSet.
        /// </summary>
        public DbSet<TestSampleType> samples => TestSampleTypes;
        public DbSet<TestVacutainer> vacutianers => TestVacutainers;
        public virtual DbSet<QuickCodeFC> QuickCodeFCs { get; set; }
        public virtual DbSet<RECIVED> RECIVEDs { get; set; }
        public virtual DbSet<ReportGroup> ReportGroups { get; set; }
        public virtual DbSet<ReportGroupTest> ReportGroupTests { get; set; }
        public virtual DbSet<REQ> REQs { get; set; }
        public virtual DbSet<REQDET> REQDETs { get; set; }
        public virtual DbSet<RESULT> RESULTs { get; set; }
        public virtual DbSet<ResultHisto> ResultHistoes { get; set; }
        public virtual DbSet<ResultPicture> ResultPictures { get; set; }
        public virtual DbSet<Role> Roles { get; set; }
        public virtual DbSet<RPT> RPTS { get; set; }
        public virtual DbSet<S_Company> S_Company { get; set; }

        public virtual DbSet<S_Departments> S_Departments { get; set; }
        public virtual DbSet<S_Items> S_Items { get; set; }
        public virtual DbSet<S_ItemStockHistory> S_ItemStockHistory { get; set; }
        public virtual DbSet<S_Operations> S_Operations { get; set; }
        public virtual DbSet<S_OperationsDetails> S_OperationsDetails { get; set; }
        public virtual DbSet<S_Store> S_Store { get; set; }
        public virtual DbSet<S_Unite> S_Unite { get; set; }
        /// <summary>
        /// TestSampleTypes is also reached through the samples alias, and Test.TestSampleType
        /// points into it.
        /// </summary>
        public virtual DbSet<TestSampleType> TestSampleTypes { get; set; }
        public virtual DbSet<SamplesExcludedFromASFReport> SamplesExcludedFromASFReports { get; set; }
        public virtual DbSet<TestUnitType> TestUnitType { get; set; }
        public virtual DbSet<SERVICE> SERVICES { get; set; }
        public virtual DbSet<Setting> Settings { get; set; }
        public virtual DbSet<sysdiagram> sysdiagrams { get; set; }
        public virtual DbSet<SystemTable> SystemTables { get; set; }
        public virtual DbSet<Tender> Tenders { get; set; }
        public virtual DbSet<TestGroup> TestGroups { get; set; }
        public virtual DbSet<TestGroupTest> TestGroupTests { get; set; }
        public virtual DbSet<TestReference> TestReferences { get; set; }
        public virtual DbSet<Test> Tests { get; set; }
        public virtual DbSet<TestsExcludedFromTestPrice> TestsExcludedFromTestPrices { get; set; }
        public virtual DbSet<A_UserPermission> A_UserPermissions { get; set; }
        public virtual DbSet<user> users { get; set; }
        /// <summary>
        /// TestVacutainers is also returned by the vacutianers alias, and each Test may point at
        /// one of its rows through TestVacutainerId.
        /// </summary>
        public virtual DbSet<TestVacutainer> TestVacutainers { get; set; }
        public virtual DbSet<Version> Versions { get; set; }
        public virtual DbSet<WaitingCustomer> WaitingCustomers { get; set; }
        public virtual DbSet<PullSecondTest> PullSecondTests { get; set; }
        public virtual DbSet<Title> Titles { get; set; }
        public virtual DbSet<Unite> Unites { get; set; }
        public virtual DbSet<Membership> memberships { get; set; }
        public virtual DbSet<FaceBookPost> FaceBookPosts { get; set; }
        public virtual DbSet<UserFaceBook> UserFaceBook { get; set; }
        public virtual DbSet<CustomerDataChangeRequset> CustomerDataChangeRequsets { get; set; }
        public virtual DbSet<CustomerComplaint> CustomerComplaints { get; set; }
        public virtual DbSet<CustomerHomeVistRequest> CustomerHomeVistRequests { get; set; }
        public virtual DbSet<PushEmails> PushEmails { get; set; }
        public virtual DbSet<ReciverEmail> ReciverEmails { get; set; }
        public virtual DbSet<Drawer>  Drawers{ get; set; }
        public virtual DbSet<CallCenter> CallCenters { get; set; }
        public virtual DbSet<CallCenterCallLevel> CallCenterCallLevels { get; set; }
        public virtual DbSet<CallCenterDetail> CallCenterDetails { get; set; }
        public virtual DbSet<CallCenterQuestion> CallCenterQuestions { get; set; }
        public virtual DbSet<ComputerDevice> ComputerDevices { get; set; }
        public virtual DbSet<TConfig> TConfigs { get; set; }
        

        //Clinic
        public virtual DbSet<ClinicSkeltonAnswers> ClinicSkeltonAnswerss { get; set; }
        /// <summary>
        /// The clinic sets are plain table sets like those above. Only the result-shaped sets
        /// further down carry procedure output.
        /// </summary>
        public virtual DbSet<ClinicSkelton> ClinicSkeltons { get; set; }
        public virtual DbSet<ClinicInputType> ClinicInputTypes { get; set; }
        public virtual DbSet<ClinicPageType> ClinicPageTypes { get; set; }
        public virtual DbSet<ClinicDoctorProfile> ClinicDoctorProfiles { get; set; }
        public virtual DbSet<ClinicClinicType> ClinicClinicTypes { get; set; }
        public virtual DbSet<ClinicDoctorClinics> ClinicDoctorClinicss { get; set; }
        /// <summary>
        /// Runs once, when EF Core first builds the model for this context type. Fluent settings
        /// made here take precedence over data annotations on the entity classes, and anything not
        /// configured falls back to convention.
        /// </summary>
        protected override  void OnModelCreating(ModelBuilder modelBuilder)
        {

        
           // Order in the group is part of the key, so the same test may appear in one group more
           // than once at different positions. A second row with the same group, test and order is
           // rejected as a duplicate key.
           modelBuilder.Entity<TestGroup>().HasKey(tg => new {
                tg.GroupTestId,
                tg.TestId,
                tg.TestOrderInGroup
            });
            // Each TestGroup row points at one Test through TestId, and Test.TestGroups collects
            // every row with that TestId. A test placed at two positions in a group therefore
            // appears twice in that collection.
            modelBuilder.Entity<TestGroup>().HasOne(tg => tg.Test).WithMany(t => t.TestGroups).HasForeignKey(tg => tg.TestId);
            // WithMany() with no collection means the group-side entity exposes no list of its
            // TestGroup rows.
            modelBuilder.Entity<TestGroup>().HasOne(tg => tg.GroupTest).WithMany().HasForeignKey(tg => tg.GroupTestId);
            // Many tests can share one vacutainer. Whether the link is required follows the
            // nullability of TestVacutainerId: a nullable key makes it optional, while a
            // non-nullable one makes every Test need a matching vacutainer row.
            modelBuilder.Entity<Test>().HasOne(t => t.TestVacutainer).WithMany(v => v.Tests).HasForeignKey(t => t.TestVacutainerId);
            // Same pattern for the sample type: TestSampleTypeId points into TestSampleTypes, and
            // TestSampleType.Tests lists every test that uses it.
            modelBuilder.Entity<Test>().HasOne(t => t.TestSampleType).WithMany(v => v.Tests).HasForeignKey(t => t.TestSampleTypeId);
            // Same pattern for the department, through TestDepartmentId. Its rows are reachable
            // both as TestDapartments and through the departs alias.
            modelBuilder.Entity<Test>().HasOne(t => t.TestDepartment).WithMany(v => v.Tests).HasForeignKey(t => t.TestDepartmentId);
            // The entity-builder lambdas from here to the trigger lines only set composite keys.
            // In each one the pair of columns identifies a row, and neither column is a key on its
            // own.
            modelBuilder.Entity<MedicalDevicesTest>(entity =>
            {
                // One row per device and test code. Tracking two instances with the same pair in
                // one context throws before any SQL is sent. Inserting a pair that already exists
                // in the table fails at SaveChanges.
                entity.HasKey(e => new { e.MedicalDevicesID, e.TestCode });
                
            });
            modelBuilder.Entity<PagePermission>(entity =>
            {
                // A page is linked to a given permission at most once. A lookup by key takes both
                // values in the order listed here, for example Find(pageId, permissionId).
                entity.HasKey(e => new { e.PageID, e.PermissionID});
            });
            modelBuilder.Entity<PermissionGroupsDetail>(entity =>
            {
                // Each permission appears at most once per permission group. A second row with the
                // same PermissionGroupID and PermissionID is rejected as a duplicate key.
                entity.HasKey(e => new { e.PermissionGroupID,e.PermissionID});
            });
            modelBuilder.Entity<A_UserPermission>(entity =>
            {
                // A user holds a given permission at most once. Adding the same UserID and
                // PermissionID twice is rejected as a duplicate key.
                entity.HasKey(e => new { e.UserID, e.PermissionID });
            });
            modelBuilder.Entity<PullSecondTest>(entity =>
            {
                // The key pairs TestCap with Testcode, so the same Testcode can appear under
                // several TestCap values but only once under each.
                entity.HasKey(e => new { e.TestCap, e.Testcode});
            });
            modelBuilder.Entity<PricesDetails>(entity =>
            {
                // One price row per docid and TestId. The same TestId can appear under many docid
                // values, but only once under each.
                entity.HasKey(e => new { e.docid, e.TestId });
            });
            // These tables have database triggers. Declaring them stops EF Core from using an
            // OUTPUT clause on save, which SQL Server refuses on tables with triggers. Any trigger
            // added to a mapped table later must be declared the same way.
            modelBuilder.Entity<REQ>().ToTable(tb => tb.HasTrigger("TRGAGE"));
            // This second Entity<REQ>() call configures the same entity as the trigger line above
            // it, so both settings apply together.
            modelBuilder.Entity<REQ>(entity =>
            {
                // ID is a decimal with no fractional digits, so it holds whole numbers of up to 18
                // digits.
                entity.Property(e => e.ID)
                .HasPrecision(18, 0);
            });
            // EF Core only records these trigger names. It does not create or run the triggers,
            // and the declaration only changes the SQL it writes when saving REQDET rows.
            modelBuilder.Entity<REQDET>().ToTable(tb => tb.HasTrigger("GetSampleNo"));
            // RESULT gets the same treatment as REQ and REQDET, for its own trigger.
            modelBuilder.Entity<RESULT>().ToTable(tb => tb.HasTrigger("GET_REF"));
        }

        /// <summary>
        /// These sets carry stored procedure result shapes, not tables. They are filled only
        /// through FromSqlInterpolated calls below, and each class must match the columns its
        /// procedure returns.
        /// </summary>
        public virtual DbSet<KO_AllCustomersHaveLaterValue_Result> KO_AllCustomersHaveLaterValue_Results { get; set; }
        public virtual DbSet<KO_GetDrawer_Result> KO_GetDrawer_Result { get; set; }
        public virtual DbSet<KO_GetCashers_Result> KO_GetCashers_Result { get; set; }
        public virtual DbSet<KO_TotalByBranch_Result> KO_TotalByBranch_Result { get; set; }
        public virtual DbSet<KO_TotalByBranchByMonth_Result> KO_TotalByBranchByMonth_Result { get; set; }
        public virtual DbSet<KO_PaymentsDetail_Result> KO_PaymentsDetail_Result { get; set; }
        /// <summary>
        /// KO_GetVisitBarcodes and KO_GetVisiBarcodes_Result further down are separate sets with
        /// separate types, and each is tied to its own procedure.
        /// </summary>
        public virtual DbSet<KO_GetVisitBarcodes> KO_GetVisitBarcodes { get; set; }
        public virtual DbSet<KO_GetReceiptByVisitId> KO_GetReceiptByVisitId { get; set; }
        public virtual DbSet<KO_RecivedDetail_Result> KO_RecivedDetail_Result { get; set; }
        public virtual DbSet<KO_GetAllVisitToday_Result> KO_GetAllVisitToday_Result { get; set; }
        public virtual DbSet<KO_Review_Result> KO_Review_Result { get; set; }
        public virtual DbSet<KHA_GetAllVisitsByDeelIDInRange_Result> KHA_GetAllVisitsByDeelIDInRange_Result { get; set; }
        public virtual DbSet<AK_SamplingData_Result> AK_SamplingData_Result { get; set; }
        public virtual DbSet<KO_DoctorStatistics_Result> KO_DoctorStatistics_Result { get; set; }
        public virtual DbSet<KO_GetAllTestGroupTestsByTestGroupID_Result> KO_GetAllTestGroupTestsByTestGroupID_Result { get; set; }
        /// <summary>
        /// One result type serves KO_GetChartDataPerYear, KO_GetChartDataPerMonth and
        /// KO_GetChartDataPerDay, so all three procedures must return the same columns.
        /// </summary>
        public virtual DbSet<KO_GetChartDataPer_Result> KO_GetChartDataPer_Result { get; set; }
        public virtual DbSet<KO_UserDeelStatistics_Result> KO_UserDeelStatistics_Result { get; set; }
        public virtual DbSet<KO_GetAllUsers_Result> KO_GetAllUsers_Result { get; set; }
        public virtual DbSet<KO_GetAllHomeVisitRequest_Result> KO_GetAllHomeVisitRequest_Result { get; set; }
        public virtual DbSet<KO_GetLastBackUps_Result> KO_GetLastBackUps_Result { get; set; }
        public virtual DbSet<KO_GetAllCustomerDataChangeRequset_Result> KO_GetAllCustomerDataChangeRequset_Result { get; set; }
        public virtual DbSet<KO_GetAllCustomerComplaint_Result> KO_GetAllCustomerComplaint_Result { get; set; }
        public virtual DbSet<KO_GetAllTestGroups_Result> KO_GetAllTestGroups_Result { get; set; }
        public virtual DbSet<KO_GetAllDoctors_Result> KO_GetAllDoctors_Result { get; set; }
        public virtual DbSet<KO_DashboardCounters_Result> KO_DashboardCounters_Result { get; set; }
        public virtual DbSet<KO_GetAllMemberShips_Result> KO_GetAllMemberShips_Result { get; set; }
        public virtual DbSet<KO_GetAllDeels_Result> KO_GetAllDeels_Result { get; set; }
        public virtual DbSet<KO_GetAllMedicalDevices_Result> KO_GetAllMedicalDevices_Result { get; set; }
        public virtual DbSet<KO_GetAllTests_Result> KO_GetAllTests_Result { get; set; }
        public virtual DbSet<KO_GetAllReportGroupsDetails_Result> KO_GetAllReportGroupsDetails_Result { get; set; }
        public virtual DbSet<KO_GetAllPriceLists_Result> KO_GetAllPriceLists_Result { get; set; }
        public virtual DbSet<KO_GetAllMarqueeDetails_Result> KO_GetAllMarqueeDetails_Result { get; set; }
        public virtual DbSet<KO_GetAllWaitingCustomers_Result> KO_GetAllWaitingCustomers_Result { get; set; }
        public virtual DbSet<KO_getAllOperationLog_Result> KO_getAllOperationLog_Result { get; set; }
        public virtual DbSet<KO_S_GetAllItems_Result> KO_S_GetAllItems_Result { get; set; }
        public virtual DbSet<KO_S_LowItemsInStock_Result> KO_S_LowItemsInStock_Result { get; set; }
        public virtual DbSet<KO_GetMostItemsOperated_Result> KO_GetMostItemsOperated_Result { get; set; }
        public virtual DbSet<KO_GetDataModificationDateAndVersion_Result> KO_GetDataModificationDateAndVersion_Result { get; set; }
        public virtual DbSet<KO_GetDoctorCountByABC_Result> KO_GetDoctorCountByABC_Result { get; set; }
        public virtual DbSet<KO_ClinicDoctor_GetClinicDoctorProfile_Result> KO_ClinicDoctor_GetClinicDoctorProfile_Result { get; set; }
        public virtual DbSet<KO_ClinicDoctor_GetClinicMenuForUser_Result> KO_ClinicDoctor_GetClinicMenuForUser_Result { get; set; }
        public virtual DbSet<KO_GetALLStatisticsToPushEmail_Result> KO_GetALLStatisticsToPushEmail_Result { get; set; }
        public virtual DbSet<KO_Dashboard_Result> KO_Dashboard_Result { get; set; }
        public virtual DbSet<KO_PaymentsDetailReport_Result> KO_PaymentsDetailReport_Result { get; set; }
        public virtual DbSet<KO_PaymentsDetailStatisticsReport_Result> KO_PaymentsDetailStatisticsReport_Result { get; set; }
        public virtual DbSet<KO_Dashboard_Payemnts_Result> KO_Dashboard_Payemnts_Result { get; set; }
        public virtual DbSet<KO_Dashboard_Number_Statistics_Result> KO_Dashboard_Number_Statistics_Result { get; set; }
        public virtual DbSet<KO_GetASFReportDetails_Result> KO_GetASFReportDetails_Result { get; set; }
        public virtual DbSet<KO_getDeletedASFReports_Result> KO_getDeletedASFReports_Result { get; set; }
        public virtual DbSet<KO_Top100Doctor_Result> KO_Top100Doctor_Result { get; set; }
        public virtual DbSet<KO_Top100Deel_Result> KO_Top100Deel_Result { get; set; }
        public virtual DbSet<KO_Top100Customer_Result> KO_Top100Customer_Result { get; set; }
        public virtual DbSet<KO_Top100Test_Result> KO_Top100Test_Result { get; set; }
        public virtual DbSet<KO_Top20User_Result> KO_Top20User_Result { get; set; }
        public virtual DbSet<KO_NewSheet_Result> KO_NewSheet_Result { get; set; }
        public virtual DbSet<KO_TestStatistics_Result> KO_TestStatistics_Result { get; set; }
        public virtual DbSet<AK_GetTestByName_Result> AK_GetTestByName_Result { get; set; }
        public virtual DbSet<KO_GetAllCallCenterBeRange_Result> KO_GetAllCallCenterBeRange_Result { get; set; }
        public virtual DbSet<KO_GetAllMedicalDevicesTestResult_Result> KO_GetAllMedicalDevicesTestResult_Result { get; set; }
        public virtual DbSet<KO_GetCustomerTop20ByName_Result> KO_GetCustomerTop20ByName_Result { get; set; }
        /// <summary>
        /// Reuses the result type of KO_GetCustomerTop20ByName, so both procedures must return the
        /// same columns.
        /// </summary>
        public virtual DbSet<KO_GetCustomerTop20ByName_Result> KO_GetCustomerDetailsByCustomerCode_result { get; set; }
        public virtual DbSet<KO_GetCustomerVisitsByCustCode> KO_GetCustomerVisitsByCustCode_Result { get; set; }
        public virtual DbSet<KO_GetCustSerialByDateAndPid_Result> KO_GetCustSerialByDateAndPid_Result { get; set; }
        public virtual DbSet<LoginWithPermission_Result> LoginWithPermission_Result { get; set; }
        public virtual DbSet<KA_Login_Result> KA_Login_Result { get; set; }
        public virtual DbSet<KO_LoginCustomer_Result> KO_LoginCustomer_Result { get; set; }
        public virtual DbSet<KO_GetAllExcludedFromTestPrice_Result> KO_GetAllExcludedFromTestPrice_Result { get; set; }
        public virtual DbSet<KO_LoadAllTestsByPriceListID_Result> KO_LoadAllTestsByPriceListID_Result { get; set; }
        public virtual DbSet<KO_GetPatientResultByDocidAndTestCode_Result> KO_GetPatientResultByDocidAndTestCode_Result { get; set; }
        public virtual DbSet<KO_GetMonthsVisitCountByYear_Result> KO_GetMonthsVisitCountByYear_Result { get; set; }
        public virtual DbSet<KO_UpdatePriceListPrecentageFromMainPriceID_Result> KO_UpdatePriceListPrecentageFromMainPriceID_Result { get; set; }
        public virtual DbSet<KO_UpdatePriceListByMainPriceList_Result> KO_UpdatePriceListByMainPriceList_Result { get; set; }
        public virtual DbSet<KO_GetListOfPriceLists_Result> KO_GetListOfPriceLists_Result { get; set; }
        public virtual DbSet<KO_GetLast3VisitsDocIDs_Result> KO_GetLast3VisitsDocIDs_Result { get; set; }
        public virtual DbSet<KO_GetDoctorWithSameName_Result> KO_GetDoctorWithSameName_Result { get; set; }
        public virtual DbSet<KO_GetDoctorWithFirstChar_Result> KO_GetDoctorWithFirstChar_Result { get; set; }
        public virtual DbSet<AK_GetTestByStartWith_Result> AK_GetTestByStartWith_Result { get; set; }
        /// <summary>
        /// This property is named UpdateBackDB, without a _Result suffix. UpdateBackDBTask queries
        /// through it.
        /// </summary>
        public virtual DbSet<UpdateBackDB_Result> UpdateBackDB { get; set; }
        public virtual DbSet<KHA_LoadPageEvent> KHA_LoadPageEvent { get; set; }
        public virtual DbSet<KHA_LoadMost5PageVisit> KHA_LoadMost5PageVisit { get; set; }
        public virtual DbSet<KHA_GetAllUsersForChat_Result> KHA_GetAllUsersForChat { get; set; }
        public virtual DbSet<AK_GetPriceForTestsByListOfTestCode_Result> AK_GetPriceForTestsByListOfTestCode_Result { get; set; }
        public virtual DbSet<KO_GetPriceForTestsByListOfTestCode_Result> KO_GetPriceForTestsByListOfTestCode_Result { get; set; }
        public virtual DbSet<KO_GetDeletedVisitsByUserId_Result> KO_GetDeletedVisitsByUserId_Result { get; set; }
        public virtual DbSet<KHA_DailyVisits_Result> KHA_DailyVisits_Result { get; set; }
        public virtual DbSet<KO_GetBalanceForPeriodResult> KO_GetBalanceForPeriod_result { get; set; }
        public virtual DbSet<KO_GetDoctorStartWith_Result> KO_GetDoctorStartWith_Result { get; set; }
        public virtual DbSet<KO_DeleteBackUpFile_Result> KO_DeleteBackUpFile_Result { get; set; }
        public virtual DbSet<KO_CheckCustomerWaitingList_Result> KO_CheckCustomerWaitingList_Result { get; set; }
        public virtual DbSet<KO_GetCustomerAllDataByCustCode_Result> KO_GetCustomerAllDataByCustCode_Result { get; set; }
        public virtual DbSet<KO_GetLast3VisitsForCustomer_Result> KO_GetLast3VisitsForCustomer_Result { get; set; }
        public virtual DbSet<KO_GetAllVisitsByDeelIDInRange_Result> KO_GetAllVisitsByDeelIDInRange_Result { get; set; }
        public virtual DbSet<KO_GetPatientResultByDocid_Result> KO_GetPatientResultByDocid_Result { get; set; }
        public virtual DbSet<KO_GetPatientResultHistoryByDOCID_Result> KO_GetPatientResultHistoryByDOCID_Result { get; set; }
        public virtual DbSet<KO_SHReqDETM_Result> KO_SHReqDETM_Result { get; set; }
        public virtual DbSet<SP_ViewModel.AK_GetVisitDetailsWithTests_Result> AK_GetVisitDetailsWithTests_Result { get; set; }
        public virtual DbSet<KO_GetVisitHistory_Result> KO_GetVisitHistory_Result { get; set; }
        public virtual DbSet<KO_SHReqDETMT_Result> KO_SHReqDETMT_Result { get; set; }
        public virtual DbSet<KO_GetDocSerialByYear_Result> KO_GetDocSerialByYear_Result { get; set; }
        public virtual DbSet<KO_S_OperationByID_Result> KO_S_OperationByID_Result { get; set; }
        public virtual DbSet<KO_S_OperationDetailsByOperationID_Result> KO_S_OperationDetailsByOperationID_Result { get; set; }
        public virtual DbSet<KO_S_GetAllOperations_Result> KO_S_GetAllOperations_Result { get; set; }
        public virtual DbSet<KO_GetVisiBarcodes_Result> KO_GetVisiBarcodes_Result { get; set; }
        public virtual DbSet<KO_GetVisiCasherResit_Result> KO_GetVisiCasherResit_Result { get; set; }
        public virtual DbSet<KO_GetAllLaterOnCustomerInDetails_Result> KO_GetAllLaterOnCustomerInDetails_Result { get; set; }
        public virtual DbSet<KO_CustomerVisits_Result> KO_CustomerVisits_Result { get; set; }
        public virtual DbSet<KO_GetVisitTestsByDocID_Result> KO_GetVisitTestsByDocID_Result { get; set; }
        public virtual DbSet<KO_GetLastVistsInfoForCustomer_Result> KO_GetLastVistsInfoForCustomer_Result { get; set; }
        public virtual DbSet<KO_GetAllAlertsByUserID_Result> KO_GetAllAlertsByUserID_Result { get; set; }
        public virtual DbSet<KO_getAllissues_Result> KO_getAllissues_Result { get; set; }
        public virtual DbSet<KO_GetAllUserPermissions_Result> KO_GetAllUserPermissions_Result { get; set; }
        public virtual DbSet<KO_GetAllTestsByMedicalDevicesID_Result> KO_GetAllTestsByMedicalDevicesID_Result { get; set; }
        public virtual DbSet<KO_GetAllMedicalDevicesByTestCode_Result> KO_GetAllMedicalDevicesByTestCode_Result { get; set; }
        public virtual DbSet<GetProcedureDetails_Result> GetProcedureDetails_Result { get; set; }
        public virtual DbSet<KO_GetAllIssueTrackerDetailsByIssueTrackerID_Result> KO_GetAllIssueTrackerDetailsByIssueTrackerID_Result { get; set; }
        public virtual DbSet<ListOfString> ListOfString { get; set; }
        public virtual DbSet<KO_TestPriceInAllListsByTestCode_Result> KO_TestPriceInAllListsByTestCode_Result { get; set; }
        public virtual DbSet<KO_CreatePriceList_Result> KO_CreatePriceList_Result { get; set; }
        public virtual DbSet<KO_GetDaySerialByPidAndDay_Result> KO_GetDaySerialByPidAndDay_Result { get; set; }
        public virtual DbSet<KO_GetMostItemsOperatedDetails_Result> KO_GetMostItemsOperatedDetails_Result { get; set; }
        public virtual DbSet<KO_UserLoginWithPermission_Result> KO_UserLoginWithPermission_Result { get; set; }
        public virtual DbSet<KO_GuessingCustomerSexTypeID_Result> KO_GuessingCustomerSexTypeID_Result { get; set; }
        public virtual DbSet<AK_GetLastSearchsForUser_Result> AK_GetLastSearchsForUser_Result { get; set; }
        /// <summary>
        /// The property carries the _Result suffix, while its type, KO_CalculateAgeFromAgeAndType,
        /// does not.
        /// </summary>
        public virtual DbSet<KO_CalculateAgeFromAgeAndType> KO_CalculateAgeFromAgeAndType_Result { get; set; }
        public virtual DbSet<AK_CompareStatisticsCharts_Result> AK_CompareDashboardCharts_Result { get; set; }
        public virtual DbSet<AK_GetAllPermissionsAndUserGranted_Result> AK_GetAllPermissionsAndUserGranted_Result { get; set; }
        public virtual DbSet<KHA_GetAllUsersForPermissionGranted_Result> KHA_GetAllUsersForPermissionGranted_Result { get; set; }
        public virtual DbSet<KO_CardPrinter_Result> KO_CardPrinter_Result { get; set; }
        public virtual DbSet<KO_GetUserStatistics_Result> KO_GetUserStatistics_Result { get; set; }
        public virtual DbSet<InsertGenerator_Result> InsertGenerator_Result { get; set; }
        public virtual DbSet<MR_GetTop20OperationByUserID_Result> MR_GetTop20OperationByUserID_Result { get; set; }
        public virtual DbSet<KO_ChartGetTestCount_Result> KO_ChartGetTestCount_Result { get; set; }
        public virtual DbSet<KO_ChartGetVisitCount_Result> KO_ChartGetVisitCount_Result { get; set; }
        public virtual DbSet<KO_GetRequestData_Result> KO_GetRequestData_Result { get; set; }
        /// <summary>
        /// Shares its result type with AK_CompareDashboardCharts_Result, so AK_GetDoctorStatistics
        /// must return the same columns as the compare procedures.
        /// </summary>
        public virtual DbSet<AK_CompareStatisticsCharts_Result> AK_GetDoctorStatistics_Result { get; set; }
        public virtual DbSet<KO_ClinicDoctor_GetListLastVisitsFromLab_Result> KO_ClinicDoctor_GetListLastVisitsFromLab_Result { get; set; }
        public virtual DbSet<KO_GetLastVisitsForDoctor_Result> KO_GetLastVisitsForDoctor_Result { get; set; }
        public virtual DbSet<AK_GetLastOperationForUser_Result> AK_GetLastOperationForUser_Result { get; set; }
        public virtual DbSet<KO_GetCommentsLogsForVisit_Result> KO_GetCommentsLogsForVisit_Result { get; set; }

        /// <summary>
        /// EF Core materializes the procedure's rows as Title entities from a table set, not as a
        /// separate result type. Every column that Title maps must therefore be present in the
        /// procedure's output.
        /// </summary>
        public string KO_AllPatientInWithDataInCimicalScreen(DateTime dateFrom, DateTime dateTo, int TestUnitType, int BranchID)
        {
            // FromSqlInterpolated sends each interpolated value as a separate SQL parameter rather
            // than pasting it into the text. The procedure name works without EXEC because it is
            // the first statement of the batch.
            var titles = Titles.FromSqlInterpolated($"KO_AllPatientInWithDataInCimicalScreen {dateFrom} , {dateTo} , {TestUnitType} , {BranchID}").ToList();
            // The rows are concatenated with no separator, using each Title's ToString. An empty
            // result gives an empty string.
            return string.Join("", titles);
        }

        /// <summary>
        /// dateFrom and dateTo are strings here, so they reach the procedure as text parameters in
        /// whatever format the caller built. Nothing in this method parses or checks them. Values
        /// bind by position: doctor, branch, from, to.
        /// </summary>
        public List<KO_DoctorStatistics_Result> KO_DoctorStatistics(int doctorID, int branchID, string dateFrom, string dateTo)
        {
            return this.KO_DoctorStatistics_Result.FromSqlInterpolated($"KO_DoctorStatistics {doctorID} , {branchID} , {dateFrom} , {dateTo}").ToList();
        }

        /// <summary>
        /// The await completes once every row has been read. One context cannot run two operations
        /// at a time, so callers must finish awaiting this before starting another query on the
        /// same instance.
        /// </summary>
        public async Task<List<KO_AllCustomersHaveLaterValue_Result>> KO_AllCustomersHaveLaterValue(DateTime dateFrom, DateTime dateTo, int branchID)
        {
            return await KO_AllCustomersHaveLaterValue_Results.FromSqlInterpolated($"KO_AllCustomersHaveLaterValue {dateFrom} , {dateTo} , {branchID}").ToListAsync();
        }

        /// <summary>
        /// Unlike KO_GetCashers and KO_TotalByBranch, this call puts the branch first and the dates
        /// after it. The SQL text follows the method's own parameter order, so positional callers
        /// must use this order.
        /// </summary>
        public async Task<List<KO_GetDrawer_Result>> KO_GetDrawer(int branchID, DateTime dateFrom, DateTime dateTo)
        {
            return await this.KO_GetDrawer_Result.FromSqlInterpolated($"KO_GetDrawer {branchID} , {dateFrom} , {dateTo}").ToListAsync();
        }

        /// <summary>
        /// Argument order is dateFrom, dateTo, branchID, matching the procedure's positional
        /// parameters. Both DateTime values are sent whole, time of day included.
        /// </summary>
        public async Task<List<KO_GetCashers_Result>> KO_GetCashers(DateTime dateFrom, DateTime dateTo, int branchID)
        {
            return await this.KO_GetCashers_Result.FromSqlInterpolated($"KO_GetCashers {dateFrom} , {dateTo} , {branchID}").ToListAsync();
        }

        /// <summary>
        /// Takes the same three arguments in the same order as KO_GetCashers, read into a different
        /// result type.
        /// </summary>
        public async Task<List<KO_TotalByBranch_Result>> KO_TotalByBranch(DateTime dateFrom, DateTime dateTo, int branchID)
        {
            return await this.KO_TotalByBranch_Result.FromSqlInterpolated($"KO_TotalByBranch {dateFrom} , {dateTo} , {branchID}").ToListAsync();
        }

        /// <summary>
        /// Only a month number and a branch are sent. No year is passed, so the procedure decides
        /// which year the month belongs to.
        /// </summary>
        public List<KO_TotalByBranchByMonth_Result> KO_TotalByBranchByMonth(int Month, int branchID)
        {
            return this.KO_TotalByBranchByMonth_Result.FromSqlInterpolated($"KO_TotalByBranchByMonth {Month} , {branchID}").ToList();
        }

        /// <summary>
        /// Only Year, Month and Day of each input are read. A dateFrom of 1 January at any hour
        /// becomes 23:59 on 31 December of the year before. DateTime.MinValue would make
        /// AddMinutes(-1) throw ArgumentOutOfRangeException before the procedure is called.
        /// </summary>
        public  List<KO_PaymentsDetail_Result> KO_PaymentsDetail(DateTime dateFrom, DateTime dateTo, int branchID)
        {
            // Each bound is cut to midnight and then moved back one minute. For example, 14:30 on
            // a given day becomes 23:59 on the day before, so the procedure receives that minute
            // for both ends of the range.
            return this.KO_PaymentsDetail_Result.FromSqlInterpolated($"KO_PaymentsDetail {new DateTime(dateFrom.Year , dateFrom.Month , dateFrom.Day , 0 , 0 , 0).AddMinutes(-1)} , {new DateTime(dateTo.Year , dateTo.Month , dateTo.Day , 0 , 0 , 0).AddMinutes(-1)}, {branchID}").ToList();
        }

        /// <summary>
        /// The method is named GetVisitBarcodes, while the procedure and set carry the KO_ prefix.
        /// A null visitId is sent as SQL NULL.
        /// </summary>
        public async Task<List<KO_GetVisitBarcodes>> GetVisitBarcodes(string visitId)
        {
            return await KO_GetVisitBarcodes.FromSqlInterpolated($"KO_GetVisitBarcodes {visitId}").ToListAsync();
        }

        /// <summary>
        /// Same shape as GetVisitBarcodes: one visit ID string, read asynchronously into
        /// KO_GetReceiptByVisitId rows.
        /// </summary>
        public async Task<List<KO_GetReceiptByVisitId>> GetReceiptByVisitId(string visitId)
        {
            return await KO_GetReceiptByVisitId.FromSqlInterpolated($"KO_GetReceiptByVisitId {visitId}").ToListAsync();
        }

        /// <summary>
        /// The method keeps the procedure's name, unlike the two visit calls above, and takes the
        /// same single string argument.
        /// </summary>
        public async Task<List<KO_GetCommentsLogsForVisit_Result>> KO_GetCommentsLogsForVisit(string visitId)
        {
            return await KO_GetCommentsLogsForVisit_Result.FromSqlInterpolated($"KO_GetCommentsLogsForVisit {visitId}").ToListAsync();
        }

        /// <summary>
        /// Synchronous: ToList blocks the calling thread until the last row is read.
        /// </summary>
        public List<KO_RecivedDetail_Result> KO_RecivedDetail(DateTime dateFrom, DateTime dateTo, int branchID)
        {
            return KO_RecivedDetail_Result.FromSqlInterpolated($"KO_RecivedDetail {dateFrom} , {dateTo} , {branchID}").ToList();
        }

        /// <summary>
        /// The whole range the caller passes is sent unchanged, time of day included. No narrowing
        /// to a single day happens in this method.
        /// </summary>
        public List<KO_GetAllVisitToday_Result> KO_GetAllVisitToday(DateTime dateFrom, DateTime dateTo, int branchID)
        {
            return this.KO_GetAllVisitToday_Result.FromSqlInterpolated($"KO_GetAllVisitToday {dateFrom} , {dateTo} , {branchID}").ToList();
        }

        /// <summary>
        /// Same dateFrom, dateTo, branchID order as the calls above.
        /// </summary>
        public List<KO_Review_Result> KO_Review(DateTime dateFrom, DateTime dateTo, int branchID)
        {
            return this.KO_Review_Result.FromSqlInterpolated($"KO_Review {dateFrom} , {dateTo} , {branchID}").ToList();
        }

        /// <summary>
        /// Same three positional arguments, read into AK_SamplingData_Result.
        /// </summary>
        public List<AK_SamplingData_Result> AK_SamplingData(DateTime dateFrom, DateTime dateTo, int branchID)
        {
            return this.AK_SamplingData_Result.FromSqlInterpolated($"AK_SamplingData {dateFrom} , {dateTo} , {branchID}").ToList();
        }

        /// <summary>
        /// An interpolated string with no holes produces SQL text with no parameters, so the
        /// procedure runs with its own defaults for any parameters it declares.
        /// </summary>
        public async Task<List<KO_GetAllHomeVisitRequest_Result>> KO_GetAllHomeVisitRequest()
        {
            return await this.KO_GetAllHomeVisitRequest_Result.FromSqlInterpolated($"KO_GetAllHomeVisitRequest").ToListAsync();
        }

        /// <summary>
        /// Most parameterless wrappers below follow this form: the procedure name alone, read fully
        /// into memory by a blocking ToList.
        /// </summary>
        public List<KO_GetAllUsers_Result> KO_GetAllUsers()
        {
            return this.KO_GetAllUsers_Result.FromSqlInterpolated($"KO_GetAllUsers").ToList();
        }

        /// <summary>
        /// This is the asynchronous one among the parameterless wrappers here, so the await rule
        /// noted for KO_AllCustomersHaveLaterValue applies.
        /// </summary>
        public async Task<List<KO_GetLastBackUps_Result>> KO_GetLastBackUps()
        {
            return await this.KO_GetLastBackUps_Result.FromSqlInterpolated($"KO_GetLastBackUps").ToListAsync();
        }

        public List<KO_GetAllCustomerDataChangeRequset_Result> KO_GetAllCustomerDataChangeRequset()
        {
            return this.KO_GetAllCustomerDataChangeRequset_Result.FromSqlInterpolated($"KO_GetAllCustomerDataChangeRequset").ToList();
        }

        public List<KO_GetAllCustomerComplaint_Result> KO_GetAllCustomerComplaint()
        {
            return KO_GetAllCustomerComplaint_Result.FromSqlInterpolated($"KO_GetAllCustomerComplaint").ToList();
        }

        public List<KO_GetAllTestGroups_Result> KO_GetAllTestGroups()
        {
            return this.KO_GetAllTestGroups_Result.FromSqlInterpolated($"KO_GetAllTestGroups").ToList();
        }

        public List<KO_GetAllDoctors_Result> KO_GetAllDoctors()
        {
            return this.KO_GetAllDoctors_Result.FromSqlInterpolated($"KO_GetAllDoctors").ToList();
        }

        public List<KO_DashboardCounters_Result> KO_DashboardCounters()
        {
            return this.KO_DashboardCounters_Result.FromSqlInterpolated($"KO_DashboardCounters").ToList();
        }

        public List<KO_GetAllMemberShips_Result> KO_GetAllMemberShips()
        {
            return this.KO_GetAllMemberShips_Result.FromSqlInterpolated($"KO_GetAllMemberShips").ToList();
        }

        public List<KO_GetAllDeels_Result> KO_GetAllDeels()
        {
            return this.KO_GetAllDeels_Result.FromSqlInterpolated($"KO_GetAllDeels").ToList();
        }

        public List<KO_GetAllMedicalDevices_Result> KO_GetAllMedicalDevices()
        {
            return this.KO_GetAllMedicalDevices_Result.FromSqlInterpolated($"KO_GetAllMedicalDevices").ToList();
        }

        /// <summary>
        /// The rows come back as KO_GetAllTests_Result objects through a result set, not as Test
        /// entities from the Tests table set.
        /// </summary>
        public List<KO_GetAllTests_Result> KO_GetAllTests()
        {
            return this.KO_GetAllTests_Result.FromSqlInterpolated($"KO_GetAllTests").ToList();
        }

        public List<KO_GetAllReportGroupsDetails_Result> KO_GetAllReportGroupsDetails()
        {
            return this.KO_GetAllReportGroupsDetails_Result.FromSqlInterpolated($"KO_GetAllReportGroupsDetails").ToList();
        }

        /// <summary>
        /// Returns KO_GetAllPriceLists_Result rows. KO_GetListOfPriceListsAsync further down is a
        /// different procedure that takes a filter argument.
        /// </summary>
        public List<KO_GetAllPriceLists_Result> KO_GetAllPriceLists()
        {
            return KO_GetAllPriceLists_Result.FromSqlInterpolated($"KO_GetAllPriceLists").ToList();
        }

        public List<KO_GetAllMarqueeDetails_Result> KO_GetAllMarqueeDetails()
        {
            return KO_GetAllMarqueeDetails_Result.FromSqlInterpolated($"KO_GetAllMarqueeDetails").ToList();
        }

        public List<KO_GetAllWaitingCustomers_Result> KO_GetAllWaitingCustomers()
        {
            return this.KO_GetAllWaitingCustomers_Result.FromSqlInterpolated($"KO_GetAllWaitingCustomers").ToList();
        }

        public List<KO_getAllOperationLog_Result> KO_getAllOperationLog()
        {
            return KO_getAllOperationLog_Result.FromSqlInterpolated($"KO_getAllOperationLog").ToList();
        }

        public List<KO_S_GetAllItems_Result> KO_S_GetAllItems()
        {
            return KO_S_GetAllItems_Result.FromSqlInterpolated($"KO_S_GetAllItems").ToList();
        }

        public List<KO_S_LowItemsInStock_Result> KO_S_LowItemsInStock()
        {
            return KO_S_LowItemsInStock_Result.FromSqlInterpolated($"KO_S_LowItemsInStock").ToList();
        }

        public List<KO_GetMostItemsOperated_Result> KO_GetMostItemsOperated()
        {
            return KO_GetMostItemsOperated_Result.FromSqlInterpolated($"KO_GetMostItemsOperated").ToList();
        }

        public List<KO_GetDataModificationDateAndVersion_Result> KO_GetDataModificationDateAndVersion()
        {
            return this.KO_GetDataModificationDateAndVersion_Result.FromSqlInterpolated($"KO_GetDataModificationDateAndVersion").ToList();
        }

        public List<KO_GetDoctorCountByABC_Result> KO_GetDoctorCountByABC()
        {
            return this.KO_GetDoctorCountByABC_Result.FromSqlInterpolated($"KO_GetDoctorCountByABC").ToList();
        }

        /// <summary>
        /// A single DoctorID is the only argument.
        /// </summary>
        public List<KO_ClinicDoctor_GetClinicDoctorProfile_Result> KO_ClinicDoctor_GetClinicDoctorProfile(int DoctorID)
        {
            return this.KO_ClinicDoctor_GetClinicDoctorProfile_Result.FromSqlInterpolated($"KO_ClinicDoctor_GetClinicDoctorProfile {DoctorID}").ToList();
        }

        /// <summary>
        /// userid goes first and typeid second. Swapping two ints compiles without warning but
        /// sends each value to the wrong procedure parameter.
        /// </summary>
        public List<KO_ClinicDoctor_GetClinicMenuForUser_Result> KO_ClinicDoctor_GetClinicMenuForUser(int userid, int typeid)
        {
            return this.KO_ClinicDoctor_GetClinicMenuForUser_Result.FromSqlInterpolated($"KO_ClinicDoctor_GetClinicMenuForUser {userid} , {typeid}").ToList();
        }

        /// <summary>
        /// Takes one group ID and returns the rows exactly as the procedure produces them.
        /// </summary>
        public List<KO_GetAllTestGroupTestsByTestGroupID_Result> KO_GetAllTestGroupTestsByTestGroupID(int TestGroupID)
        {
            return this.KO_GetAllTestGroupTestsByTestGroupID_Result.FromSqlInterpolated($"KO_GetAllTestGroupTestsByTestGroupID {TestGroupID}").ToList();
        }

        /// <summary>
        /// The dates are nullable. A null value reaches the procedure as a SQL NULL, and these
        /// three chart procedures rely on the same handling.
        /// </summary>
        public List<KO_UserDeelStatistics_Result> KO_UserDeelStatistics(DateTime? dateFrom, DateTime? dateTo)
        {
            return this.KO_UserDeelStatistics_Result.FromSqlInterpolated($"KO_UserDeelStatistics {dateFrom} , {dateTo}").ToList();
        }

        /// <summary>
        /// The year, month and day charts differ only in the procedure name. All three pass the
        /// same two nullable dates and fill KO_GetChartDataPer_Result.
        /// </summary>
        public List<KO_GetChartDataPer_Result> KO_GetChartDataPerYear(DateTime? dateFrom, DateTime? dateTo)
        {
            return this.KO_GetChartDataPer_Result.FromSqlInterpolated($"KO_GetChartDataPerYear {dateFrom} , {dateTo}").ToList();
        }

        public List<KO_GetChartDataPer_Result> KO_GetChartDataPerMonth(DateTime? dateFrom, DateTime? dateTo)
        {
            return this.KO_GetChartDataPer_Result.FromSqlInterpolated($"KO_GetChartDataPerMonth {dateFrom} , {dateTo}").ToList();
        }

        public List<KO_GetChartDataPer_Result> KO_GetChartDataPerDay(DateTime? dateFrom, DateTime? dateTo)
        {
            return this.KO_GetChartDataPer_Result.FromSqlInterpolated($"KO_GetChartDataPerDay {dateFrom} , {dateTo}").ToList();
        }

        /// <summary>
        /// The dates are non-nullable here, so both bounds are always sent as values, unlike the
        /// chart calls above.
        /// </summary>
        public List<KO_GetALLStatisticsToPushEmail_Result> KO_GetALLStatisticsToPushEmail(DateTime dateFrom, DateTime dateTo)
        {
            return this.KO_GetALLStatisticsToPushEmail_Result.FromSqlInterpolated($"KO_GetALLStatisticsToPushEmail {dateFrom} , {dateTo}").ToList();
        }

        public List<KO_Dashboard_Result> KO_Dashboard(DateTime dateFrom, DateTime dateTo)
        {
            return this.KO_Dashboard_Result.FromSqlInterpolated($"KO_Dashboard {dateFrom} , {dateTo}").ToList();
        }

        public List<KO_PaymentsDetailReport_Result> KO_PaymentsDetailReport(DateTime dateFrom, DateTime dateTo)
        {
            // SQL Server ignores the double space after the procedure name. The same holds for the
            // similar calls below.
            return this.KO_PaymentsDetailReport_Result.FromSqlInterpolated($"KO_PaymentsDetailReport  {dateFrom} , {dateTo}").ToList();
        }

        public List<KO_PaymentsDetailStatisticsReport_Result> KO_PaymentsDetailStatisticsReport(DateTime dateFrom, DateTime dateTo)
        {
            return this.KO_PaymentsDetailStatisticsReport_Result.FromSqlInterpolated($"KO_PaymentsDetailStatisticsReport {dateFrom} , {dateTo}").ToList();
        }

        public List<KO_Dashboard_Payemnts_Result> KO_Dashboard_Payemnts(DateTime dateFrom, DateTime dateTo)
        {
            // Uses an explicit execute keyword, unlike the other calls. Both forms run the
            // procedure the same way when it is the first statement.
            return this.KO_Dashboard_Payemnts_Result.FromSqlInterpolated($"execute KO_Dashboard_Payemnts  {dateFrom} , {dateTo}").ToList();
        }

        public List<KO_Dashboard_Number_Statistics_Result> KO_Dashboard_Number_Statistics(DateTime dateFrom, DateTime dateTo)
        {
            return this.KO_Dashboard_Number_Statistics_Result.FromSqlInterpolated($"KO_Dashboard_Number_Statistics  {dateFrom} , {dateTo}").ToList();
        }

        public List<KO_GetASFReportDetails_Result> KO_GetASFReportDetails(DateTime dateFrom, DateTime dateTo)
        {
            return this.KO_GetASFReportDetails_Result.FromSqlInterpolated($"KO_GetASFReportDetails  {dateFrom} , {dateTo}").ToList();
        }

        public List<KO_getDeletedASFReports_Result> KO_getDeletedASFReports(DateTime dateFrom, DateTime dateTo)
        {
            return KO_getDeletedASFReports_Result.FromSqlInterpolated($"KO_getDeletedASFReports  {dateFrom} , {dateTo}").ToList();
        }

        /// <summary>
        /// The top-N calls from here down pass only the date pair. Any limit on the number of rows
        /// comes from the procedure, not from this code.
        /// </summary>
        public List<KO_Top100Doctor_Result> KO_Top100Doctor(DateTime dateFrom, DateTime dateTo)
        {
            return this.KO_Top100Doctor_Result.FromSqlInterpolated($"KO_Top100Doctor  {dateFrom} , {dateTo}").ToList();
        }

        public List<KO_Top100Deel_Result> KO_Top100Deel(DateTime dateFrom, DateTime dateTo)
        {
            return this.KO_Top100Deel_Result.FromSqlInterpolated($"KO_Top100Deel {dateFrom} , {dateTo}").ToList();
        }

        public List<KO_Top100Customer_Result> KO_Top100Customer(DateTime dateFrom, DateTime dateTo)
        {
            return KO_Top100Customer_Result.FromSqlInterpolated($"KO_Top100Customer  {dateFrom} , {dateTo}").ToList();
        }

        public List<KO_Top100Test_Result> KO_Top100Test(DateTime dateFrom, DateTime dateTo)
        {
            return KO_Top100Test_Result.FromSqlInterpolated($"KO_Top100Test  {dateFrom} , {dateTo}").ToList();
        }

        public List<KO_Top20User_Result> KO_Top20User(DateTime dateFrom, DateTime dateTo)
        {
            return this.KO_Top20User_Result.FromSqlInterpolated($"KO_Top20User  {dateFrom} , {dateTo}").ToList();
        }

        /// <summary>
        /// Seven positional arguments, in this order: date range, pid, serial range, device, and
        /// test code. The trailing space in the SQL text is harmless.
        /// </summary>
        public List<KO_NewSheet_Result> KO_NewSheet(DateTime dateFrom, DateTime dateTo, int pid, int serialFrom, int serialTo, int medicalDeviceId, int testCode)
        {
            return this.KO_NewSheet_Result.FromSqlInterpolated($"KO_NewSheet {dateFrom} , {dateTo} , {pid} , {serialFrom} , {serialTo} , {medicalDeviceId} , {testCode} ").ToList();
        }

        /// <summary>
        /// As in KO_DoctorStatistics, the dates are strings and go as text. The three ints come
        /// before them.
        /// </summary>
        public List<KO_TestStatistics_Result> KO_TestStatistics(int TestCode, int BranchID, int PriceListID, string DateFrom, string DateTo)
        {
            return this.KO_TestStatistics_Result.FromSqlInterpolated($"KO_TestStatistics {TestCode} , {BranchID} , {PriceListID} , {DateFrom} , {DateTo} ").ToList();
        }

        /// <summary>
        /// CallFinished and CallSatisfactionLevel are plain ints, passed after the branch and the
        /// date range.
        /// </summary>
        public List<KO_GetAllCallCenterBeRange_Result> KO_GetAllCallCenterBeRange(int BranchID, DateTime DateFrom, DateTime DateTo, int CallFinished, int CallSatisfactionLevel)
        {
            return this.KO_GetAllCallCenterBeRange_Result.FromSqlInterpolated($"KO_GetAllCallCenterBeRange {BranchID} , {DateFrom} , {DateTo} , {CallFinished} , {CallSatisfactionLevel}").ToList();
        }

        public List<KO_GetAllMedicalDevicesTestResult_Result> KO_GetAllMedicalDevicesTestResult(int pid, DateTime dateFrom, DateTime dateTo, int medicalDeviceID)
        {
            // The interpolated order differs from the method's parameter order. The device ID is
            // passed first and pid last, matching the procedure's positional parameters.
            return this.KO_GetAllMedicalDevicesTestResult_Result.FromSqlInterpolated($"KO_GetAllMedicalDevicesTestResult {medicalDeviceID} , {dateFrom} , {dateTo} , {pid}").ToList();
        }

        public List<int> KO_UpdateAllBeforeMedicalDevicesTestsResults(int pid, DateTime dateFrom, DateTime dateTo, int medicalDeviceID)
        {
            return new List<int>();
        }

        /// <summary>
        /// withCard is a bool, so EF Core sends it as a bit parameter: true as 1, false as 0.
        /// </summary>
        public List<KO_CardPrinter_Result> KO_CardPrinter(DateTime dateFrom, DateTime dateTo, bool withCard)
        {
            return this.KO_CardPrinter_Result.FromSqlInterpolated($"KO_CardPrinter {dateFrom} , {dateTo} , {withCard}").ToList();
        }

        /// <summary>
        /// The user ID comes first, then the date range.
        /// </summary>
        public List<KO_GetUserStatistics_Result> KO_GetUserStatistics(int UserID, DateTime dateFrom, DateTime dateTo)
        {
            return this.KO_GetUserStatistics_Result.FromSqlInterpolated($"KO_GetUserStatistics {UserID} , {dateFrom} , {dateTo}").ToList();
        }

        /// <summary>
        /// TableName is sent as a parameter value, not spliced into the SQL text, so whatever is
        /// done with the name happens inside the procedure.
        /// </summary>
        public List<InsertGenerator_Result> InsertGenerator(string TableName)
        {
            return this.InsertGenerator_Result.FromSqlInterpolated($"InsertGenerator {TableName} ").ToList();
        }

        /// <summary>
        /// Same user-then-range order as KO_GetUserStatistics.
        /// </summary>
        public List<MR_GetTop20OperationByUserID_Result> MR_GetTop20OperationByUserID(int UserID, DateTime dateFrom, DateTime dateTo)
        {
            return this.MR_GetTop20OperationByUserID_Result.FromSqlInterpolated($"MR_GetTop20OperationByUserID {UserID} , {dateFrom} , {dateTo}").ToList();
        }

        /// <summary>
        /// Here the test code follows the date range directly, unlike KO_NewSheet, where it comes
        /// last after several other values.
        /// </summary>
        public List<KO_ChartGetTestCount_Result> KO_ChartGetTestCount(DateTime dateFrom, DateTime dateTo, int testCode)
        {
            return this.KO_ChartGetTestCount_Result.FromSqlInterpolated($"KO_ChartGetTestCount {dateFrom} , {dateTo} , {testCode}").ToList();
        }

        /// <summary>
        /// Takes the same arguments as KO_ChartGetTestCount but runs a different procedure and
        /// returns a different result type.
        /// </summary>
        public List<KO_ChartGetVisitCount_Result> KO_ChartGetVisitCount(DateTime dateFrom, DateTime dateTo, int testCode)
        {
            return this.KO_ChartGetVisitCount_Result.FromSqlInterpolated($"KO_ChartGetVisitCount {dateFrom} , {dateTo} , {testCode}").ToList();
        }

        /// <summary>
        /// Dayserial is the third positional argument, after the date range.
        /// </summary>
        public List<KO_GetRequestData_Result> KO_GetRequestData(DateTime dateFrom, DateTime dateTo, int Dayserial)
        {
            return this.KO_GetRequestData_Result.FromSqlInterpolated($"KO_GetRequestData {dateFrom} , {dateTo} , {Dayserial}").ToList();
        }

        /// <summary>
        /// DoctorId comes first, then the date range.
        /// </summary>
        public List<KO_ClinicDoctor_GetListLastVisitsFromLab_Result> KO_ClinicDoctor_GetListLastVisitsFromLab(int DoctorId, DateTime dateFrom, DateTime dateTo)
        {
            return this.KO_ClinicDoctor_GetListLastVisitsFromLab_Result.FromSqlInterpolated($"KO_ClinicDoctor_GetListLastVisitsFromLab {DoctorId} , {dateFrom} , {dateTo}").ToList();
        }

        /// <summary>
        /// The three values are read from the model while the SQL is built, so a null model throws
        /// NullReferenceException before anything reaches the database.
        /// </summary>
        public async Task<List<KO_GetBalanceForPeriodResult>> KO_GetBalanceForPeriod(DateRangeWithBranch model)
        {
            return await KO_GetBalanceForPeriod_result.FromSqlInterpolated($"KO_GetBalanceForPeriod {model.DateFrom} , {model.DateTo} , {model.BranchId} ").ToListAsync();
        }

        /// <summary>
        /// Reads through AK_GetDoctorStatistics_Result, whose type it shares with the compare-chart
        /// calls further down.
        /// </summary>
        public List<AK_CompareStatisticsCharts_Result> AK_GetDoctorStatistics(int DoctorId, DateTime dateFrom, DateTime dateTo)
        {
            return AK_GetDoctorStatistics_Result.FromSqlInterpolated($"AK_GetDoctorStatistics {DoctorId} , {dateFrom} , {dateTo}").ToList();
        }


        /// <summary>
        /// Both flags are bools and go as bit parameters after the name text. CustName stays in the
        /// first position whatever the flags are.
        /// </summary>
        public async Task<List<KO_GetCustomerTop20ByName_Result>> KO_GetCustomerTop20ByName(string CustName, bool isAdvancedSearch, bool ByPhone)
        {
            return await this.KO_GetCustomerTop20ByName_Result.FromSqlInterpolated($"KO_GetCustomerTop20ByName {CustName} , {isAdvancedSearch} , {ByPhone}").ToListAsync();
        }


        /// <summary>
        /// Rows come back as KO_GetCustomerTop20ByName_Result, the same type as the name search
        /// above.
        /// </summary>
        public async Task<List<KO_GetCustomerTop20ByName_Result>> KO_GetCustomerDetailsByCustomerCode(string CustomerCode)
        {
            return await KO_GetCustomerDetailsByCustomerCode_result.FromSqlInterpolated($"KO_GetCustomerDetailsByCustomerCode {CustomerCode} ").ToListAsync();
        }

        /// <summary>
        /// Takes a single customer code string and reads the rows asynchronously.
        /// </summary>
        public async Task<List<KO_GetCustomerVisitsByCustCode>> KO_GetCustomerVisitsByCustCode(string custcode)
        {
            return await KO_GetCustomerVisitsByCustCode_Result.FromSqlInterpolated($"KO_GetCustomerVisitsByCustCode {custcode}").ToListAsync();
        }



        /// <summary>
        /// createdDate is sent whole, so its time of day travels with it.
        /// </summary>
        public List<KO_GetCustSerialByDateAndPid_Result> KO_GetCustSerialByDateAndPid(DateTime createdDate, int BranchID)
        {
            return this.KO_GetCustSerialByDateAndPid_Result.FromSqlInterpolated($"KO_GetCustSerialByDateAndPid {createdDate} , {BranchID} ").ToList();
        }

        /// <summary>
        /// Username and password travel as ordinary parameter values. The method returns whatever
        /// rows the procedure yields, or an empty list when it yields none.
        /// </summary>
        public List<LoginWithPermission_Result> LoginWithPermission(string username, string password)
        {
            return this.LoginWithPermission_Result.FromSqlInterpolated($"LoginWithPermission {username} , {password} ").ToList();
        }

        /// <summary>
        /// The method is named Login but runs KA_Login, with the same two string arguments as
        /// LoginWithPermission.
        /// </summary>
        public List<KA_Login_Result> Login(string username, string password)
        {
            return this.KA_Login_Result.FromSqlInterpolated($"KA_Login {username} , {password} ").ToList();
        }

        /// <summary>
        /// Same two-string pattern, here for the customer code and the customer password.
        /// </summary>
        public List<KO_LoginCustomer_Result> KO_LoginCustomer(string custcode, string custpass)
        {
            return this.KO_LoginCustomer_Result.FromSqlInterpolated($"KO_LoginCustomer {custcode} , {custpass} ").ToList();
        }
        /// <summary>
        /// Two ints, age first and type second.
        /// </summary>
        public List<KO_CalculateAgeFromAgeAndType> KO_CalculateAgeFromAgeAndType(int age, int type)
        {
            return KO_CalculateAgeFromAgeAndType_Result.FromSqlInterpolated($"KO_CalculateAgeFromAgeAndType {age} , {type} ").ToList();
        }
        /// <summary>
        /// OrderBy is sent as a parameter value, so the procedure alone decides how it affects row
        /// order.
        /// </summary>
        public List<KO_GetAllExcludedFromTestPrice_Result> KO_GetAllExcludedFromTestPrice(int LPriceID, string OrderBy)
        {
            return this.KO_GetAllExcludedFromTestPrice_Result.FromSqlInterpolated($"KO_GetAllExcludedFromTestPrice {LPriceID} , {OrderBy} ").ToList();
        }

        /// <summary>
        /// Same price-list-then-order pattern as KO_GetAllExcludedFromTestPrice.
        /// </summary>
        public List<KO_LoadAllTestsByPriceListID_Result> KO_LoadAllTestsByPriceListID(int priceListID, string orderBy)
        {
            return this.KO_LoadAllTestsByPriceListID_Result.FromSqlInterpolated($"KO_LoadAllTestsByPriceListID {priceListID} , {orderBy} ").ToList();
        }

        /// <summary>
        /// docid is a string and testcode an int, sent in that order.
        /// </summary>
        public List<KO_GetPatientResultByDocidAndTestCode_Result> KO_GetPatientResultByDocidAndTestCode(string docid, int testcode)
        {
            return this.KO_GetPatientResultByDocidAndTestCode_Result.FromSqlInterpolated($"KO_GetPatientResultByDocidAndTestCode {docid} , {testcode} ").ToList();
        }

        public int KO_MergeTests(int fromTestCode, int toTestCode)
        {
            return 1;
        }

        /// <summary>
        /// isActive is nullable: true and false go as bit values, and null goes as SQL NULL.
        /// </summary>
        public async Task<List<KO_GetListOfPriceLists_Result>> KO_GetListOfPriceListsAsync(bool? isActive)
        {
            return await KO_GetListOfPriceLists_Result.FromSqlInterpolated($"KO_GetListOfPriceLists {isActive}").ToListAsync();
        }

        /// <summary>
        /// Only the year is sent.
        /// </summary>
        public List<KO_GetMonthsVisitCountByYear_Result> KO_GetMonthsVisitCountByYear(int year)
        {
            return this.KO_GetMonthsVisitCountByYear_Result.FromSqlInterpolated($"KO_GetMonthsVisitCountByYear {year}").ToList();
        }

        /// <summary>
        /// The method name drops the KHA_ prefix used by the procedure and its set.
        /// </summary>
        public List<KHA_LoadPageEvent> LoadPageEvents(int PageID)
        {
            return this.KHA_LoadPageEvent.FromSqlInterpolated($"KHA_LoadPageEvent {PageID}").ToList();
        }

        /// <summary>
        /// As with LoadPageEvents, the method name differs from the procedure name, and the single
        /// argument is the user ID.
        /// </summary>
        public List<KHA_LoadMost5PageVisit> LoadMost5PageVisits(int UserId)
        {
            return this.KHA_LoadMost5PageVisit.FromSqlInterpolated($"KHA_LoadMost5PageVisit {UserId}").ToList();
        }

        /// <summary>
        /// Two ints in this order, userID then CurrentUserId. Swapping them compiles without
        /// warning.
        /// </summary>
        public List<AK_GetAllPermissionsAndUserGranted_Result> AK_GetAllPermissionsAndUserGranted(int userID, int CurrentUserId)
        {
            return this.AK_GetAllPermissionsAndUserGranted_Result.FromSqlInterpolated($"AK_GetAllPermissionsAndUserGranted {userID} , {CurrentUserId}").ToList();
        }

        /// <summary>
        /// A single permission ID is the only argument.
        /// </summary>
        public List<KHA_GetAllUsersForPermissionGranted_Result> KHA_GetAllUsersForPermissionGranted(int PermissionId)
        {
            return this.KHA_GetAllUsersForPermissionGranted_Result.FromSqlInterpolated($"KHA_GetAllUsersForPermissionGranted {PermissionId}").ToList();
        }

        /// <summary>
        /// A customer code string. As with the other string arguments, null goes as SQL NULL.
        /// </summary>
        public List<KO_GetLast3VisitsDocIDs_Result> KO_GetLast3VisitsDocIDs(string CustomerCode)
        {
            return this.KO_GetLast3VisitsDocIDs_Result.FromSqlInterpolated($"KO_GetLast3VisitsDocIDs {CustomerCode}").ToList();
        }

        /// <summary>
        /// doctorName passes unchanged. Any matching rule is inside the procedure.
        /// </summary>
        public List<KO_GetDoctorWithSameName_Result> KO_GetDoctorWithSameName(string doctorName)
        {
            return this.KO_GetDoctorWithSameName_Result.FromSqlInterpolated($"KO_GetDoctorWithSameName {doctorName} ").ToList();
        }

        /// <summary>
        /// FirstChar is a string, not a char, so callers can pass more than one character and the
        /// procedure receives all of it.
        /// </summary>
        public List<KO_GetDoctorWithFirstChar_Result> KO_GetDoctorWithFirstChar(string FirstChar)
        {
            return this.KO_GetDoctorWithFirstChar_Result.FromSqlInterpolated($"KO_GetDoctorWithFirstChar {FirstChar} ").ToList();
        }

        /// <summary>
        /// searchMode is an int passed after the name. Its meaning is defined by the procedure.
        /// </summary>
        public List<KO_GetDoctorStartWith_Result> KO_GetDoctorStartWith(string doctorName, int searchMode)
        {
            return this.KO_GetDoctorStartWith_Result.FromSqlInterpolated($"KO_GetDoctorStartWith {doctorName} , {searchMode} ").ToList();
        }

        /// <summary>
        /// Takes a customer name rather than a code.
        /// </summary>
        public List<KO_CheckCustomerWaitingList_Result> KO_CheckCustomerWaitingList(string custName)
        {
            return this.KO_CheckCustomerWaitingList_Result.FromSqlInterpolated($"KO_CheckCustomerWaitingList {custName} ").ToList();
        }

        /// <summary>
        /// FullFileName goes as a parameter value. The file handling happens in the procedure, and
        /// the rows it returns are the method's result.
        /// </summary>
        public async Task<List<KO_DeleteBackUpFile_Result>> KO_DeleteBackUpFile(string FullFileName)
        {
            return await this.KO_DeleteBackUpFile_Result.FromSqlInterpolated($"KO_DeleteBackUpFile {FullFileName} ").ToListAsync();
        }

        /// <summary>
        /// The task from ToListAsync is returned without an await, so the query starts before this
        /// method returns. The caller must await it before using the context again. A null userId
        /// goes as SQL NULL.
        /// </summary>
        public Task<List<KO_GetDeletedVisitsByUserId_Result>> KO_GetDeletedVisitsByUserId(int? userId)
        {
            return this.KO_GetDeletedVisitsByUserId_Result.FromSqlInterpolated($"KO_GetDeletedVisitsByUserId {userId} ").ToListAsync();
        }


        /// <summary>
        /// A customer code string is the only argument, read synchronously.
        /// </summary>
        public List<KO_GetCustomerAllDataByCustCode_Result> KO_GetCustomerAllDataByCustCode(string custCode)
        {
            return this.KO_GetCustomerAllDataByCustCode_Result.FromSqlInterpolated($"KO_GetCustomerAllDataByCustCode {custCode} ").ToList();
        }

        public List<KO_GetLast3VisitsForCustomer_Result> KO_GetLast3VisitsForCustomer(string custCode)
        {
            return this.KO_GetLast3VisitsForCustomer_Result.FromSqlInterpolated($"KO_GetLast3VisitsForCustomer {custCode} ").ToList();
        }

        /// <summary>
        /// Only a docid string is sent. No range values are passed from here.
        /// </summary>
        public List<KO_GetAllVisitsByDeelIDInRange_Result> KO_GetAllVisitsByDeelIDInRange(string docid)
        {
            return this.KO_GetAllVisitsByDeelIDInRange_Result.FromSqlInterpolated($"KO_GetAllVisitsByDeelIDInRange {docid} ").ToList();
        }

        public int KO_DeletePriceList(int docid)
        {
            return 1;
        }

        /// <summary>
        /// Takes a docid string. The history variant below takes the same argument and returns a
        /// different result type.
        /// </summary>
        public List<KO_GetPatientResultByDocid_Result> KO_GetPatientResultByDocid(string docid)
        {
            return this.KO_GetPatientResultByDocid_Result.FromSqlInterpolated($"KO_GetPatientResultByDocid {docid} ").ToList();
        }

        public List<KO_GetPatientResultHistoryByDOCID_Result> KO_GetPatientResultHistoryByDOCID(string docid)
        {
            return this.KO_GetPatientResultHistoryByDOCID_Result.FromSqlInterpolated($"KO_GetPatientResultHistoryByDOCID {docid} ").ToList();
        }

        /// <summary>
        /// KO_SHReqDETM and KO_SHReqDETMT further down take the same docid string and return
        /// different result types.
        /// </summary>
        public List<KO_SHReqDETM_Result> KO_SHReqDETM(string docid)
        {
            return this.KO_SHReqDETM_Result.FromSqlInterpolated($"KO_SHReqDETM {docid} ").ToList();
        }

        /// <summary>
        /// VisitId is a string, like the docid calls around it.
        /// </summary>
        public List<SP_ViewModel.AK_GetVisitDetailsWithTests_Result> AK_GetVisitDetailsWithTests(string VisitId)
        {
            return this.AK_GetVisitDetailsWithTests_Result.FromSqlInterpolated($"AK_GetVisitDetailsWithTests {VisitId} ").ToList();
        }

        public List<KO_GetVisitHistory_Result> KO_GetVisitHistory(string custcode)
        {
            return this.KO_GetVisitHistory_Result.FromSqlInterpolated($"KO_GetVisitHistory {custcode} ").ToList();
        }

        public List<KO_SHReqDETMT_Result> KO_SHReqDETMT(string docid)
        {
            return this.KO_SHReqDETMT_Result.FromSqlInterpolated($"KO_SHReqDETMT {docid} ").ToList();
        }

        /// <summary>
        /// Only the branch is sent.
        /// </summary>
        public List<KO_GetDocSerialByYear_Result> KO_GetDocSerialByYear(int BranchID)
        {
            return this.KO_GetDocSerialByYear_Result.FromSqlInterpolated($"KO_GetDocSerialByYear {BranchID} ").ToList();
        }

        /// <summary>
        /// The operation ID is an int. The details call below takes the same value.
        /// </summary>
        public List<KO_S_OperationByID_Result> KO_S_OperationByID(int operationID)
        {
            return KO_S_OperationByID_Result.FromSqlInterpolated($"KO_S_OperationByID {operationID} ").ToList();
        }

        public List<KO_S_OperationDetailsByOperationID_Result> KO_S_OperationDetailsByOperationID(int operationID)
        {
            return this.KO_S_OperationDetailsByOperationID_Result.FromSqlInterpolated($"KO_S_OperationDetailsByOperationID {operationID} ").ToList();
        }

        /// <summary>
        /// type is an int filter whose meaning is defined by the procedure.
        /// </summary>
        public List<KO_S_GetAllOperations_Result> KO_S_GetAllOperations(int type)
        {
            return this.KO_S_GetAllOperations_Result.FromSqlInterpolated($"KO_S_GetAllOperations {type} ").ToList();
        }

        public List<KO_GuessingCustomerSexTypeID_Result> KO_GuessingCustomerSexTypeID(string custCode)
        {
            return KO_GuessingCustomerSexTypeID_Result.FromSqlInterpolated($"KO_GuessingCustomerSexTypeID {custCode} ").ToList();
        }

        public List<AK_GetLastSearchsForUser_Result> AK_GetLastSearchsForUser(int UserID)
        {
            return AK_GetLastSearchsForUser_Result.FromSqlInterpolated($"AK_GetLastSearchsForUser {UserID} ").ToList();
        }

        public List<AK_GetLastOperationForUser_Result> AK_GetLastOperationForUser(int userId)
        {
            return this.AK_GetLastOperationForUser_Result.FromSqlInterpolated($"AK_GetLastOperationForUser {userId} ").ToList();
        }

        /// <summary>
        /// KO_GetVisiBarcodes is a different procedure from KO_GetVisitBarcodes above and has its
        /// own result type. Both take a visit ID string.
        /// </summary>
        public List<KO_GetVisiBarcodes_Result> KO_GetVisiBarcodes(string visitID)
        {
            return this.KO_GetVisiBarcodes_Result.FromSqlInterpolated($"KO_GetVisiBarcodes {visitID} ").ToList();
        }

        /// <summary>
        /// Same visit ID string as KO_GetVisiBarcodes, read synchronously into its own result type.
        /// </summary>
        public List<KO_GetVisiCasherResit_Result> KO_GetVisiCasherResit(string visitID)
        {
            return this.KO_GetVisiCasherResit_Result.FromSqlInterpolated($"KO_GetVisiCasherResit {visitID} ").ToList();
        }

        public List<KO_GetAllLaterOnCustomerInDetails_Result> KO_GetAllLaterOnCustomerInDetails(string custcode)
        {
            return this.KO_GetAllLaterOnCustomerInDetails_Result.FromSqlInterpolated($"KO_GetAllLaterOnCustomerInDetails {custcode} ").ToList();
        }

        public List<KO_CustomerVisits_Result> KO_CustomerVisits(string custcode)
        {
            return KO_CustomerVisits_Result.FromSqlInterpolated($"KO_CustomerVisits {custcode} ").ToList();
        }

        public List<KO_GetLastVisitsForDoctor_Result> KO_GetLastVisitsForDoctor(int DoctorId)
        {
            return this.KO_GetLastVisitsForDoctor_Result.FromSqlInterpolated($"KO_GetLastVisitsForDoctor {DoctorId} ").ToList();
        }

        public List<KO_GetVisitTestsByDocID_Result> KO_GetVisitTestsByDocID(string docid)
        {
            return this.KO_GetVisitTestsByDocID_Result.FromSqlInterpolated($"KO_GetVisitTestsByDocID {docid} ").ToList();
        }

        public List<KO_GetLastVistsInfoForCustomer_Result> KO_GetLastVistsInfoForCustomer(string custcode)
        {
            return this.KO_GetLastVistsInfoForCustomer_Result.FromSqlInterpolated($"KO_GetLastVistsInfoForCustomer {custcode} ").ToList();
        }

        /// <summary>
        /// A single user ID. The issue and permission calls below follow the same one-int form.
        /// </summary>
        public List<KO_GetAllAlertsByUserID_Result> KO_GetAllAlertsByUserID(int userid)
        {
            return this.KO_GetAllAlertsByUserID_Result.FromSqlInterpolated($"KO_GetAllAlertsByUserID {userid} ").ToList();
        }

        public List<KO_getAllissues_Result> KO_getAllissues(int userid)
        {
            return KO_getAllissues_Result.FromSqlInterpolated($"KO_getAllissues {userid} ").ToList();
        }

        public List<KO_GetAllUserPermissions_Result> KO_GetAllUserPermissions(int userid)
        {
            return this.KO_GetAllUserPermissions_Result.FromSqlInterpolated($"KO_GetAllUserPermissions {userid} ").ToList();
        }

        /// <summary>
        /// The device ID selects tests here. The call below goes the other way, from a test code to
        /// devices.
        /// </summary>
        public List<KO_GetAllTestsByMedicalDevicesID_Result> KO_GetAllTestsByMedicalDevicesID(int DeviceID)
        {
            return this.KO_GetAllTestsByMedicalDevicesID_Result.FromSqlInterpolated($"KO_GetAllTestsByMedicalDevicesID {DeviceID} ").ToList();
        }

        public List<KO_GetAllMedicalDevicesByTestCode_Result> KO_GetAllMedicalDevicesByTestCode(int TestCode)
        {
            return this.KO_GetAllMedicalDevicesByTestCode_Result.FromSqlInterpolated($"KO_GetAllMedicalDevicesByTestCode {TestCode} ").ToList();
        }

        /// <summary>
        /// The procedure name is sent as a parameter value, not as SQL, so only the procedure
        /// called GetProcedureDetails runs here.
        /// </summary>
        public List<GetProcedureDetails_Result> GetProcedureDetails(string ProcedureName)
        {
            return this.GetProcedureDetails_Result.FromSqlInterpolated($"GetProcedureDetails {ProcedureName}").ToList();
        }

        public List<KO_GetAllIssueTrackerDetailsByIssueTrackerID_Result> KO_GetAllIssueTrackerDetailsByIssueTrackerID(int issueTrackerId)
        {
            return this.KO_GetAllIssueTrackerDetailsByIssueTrackerID_Result.FromSqlInterpolated($"KO_GetAllIssueTrackerDetailsByIssueTrackerID {issueTrackerId} ").ToList();
        }


        /// <summary>
        /// One test code in. The procedure returns one row set covering all price lists it reports.
        /// </summary>
        public List<KO_TestPriceInAllListsByTestCode_Result> KO_TestPriceInAllListsByTestCode(int testcode)
        {
            return this.KO_TestPriceInAllListsByTestCode_Result.FromSqlInterpolated($"KO_TestPriceInAllListsByTestCode {testcode} ").ToList();
        }

        /// <summary>
        /// name, addSubt and value go in that order. addSubt and value are ints, so fractional
        /// amounts cannot be passed.
        /// </summary>
        public List<KO_CreatePriceList_Result> KO_CreatePriceList(string name, int addSubt, int value)
        {
            return this.KO_CreatePriceList_Result.FromSqlInterpolated($"KO_CreatePriceList {name} , {addSubt} , {value} ").ToList();
        }

        public int KO_ChangeCustomerPassword(string CustCode, string NewCustPass)
        {
            return 1;
        }

        /// <summary>
        /// date is a string, sent as text after the branch ID.
        /// </summary>
        public List<KO_GetDaySerialByPidAndDay_Result> KO_GetDaySerialByPidAndDay(int BranchID, string date)
        {
            return this.KO_GetDaySerialByPidAndDay_Result.FromSqlInterpolated($"KO_GetDaySerialByPidAndDay {BranchID} , {date} ").ToList();
        }

        /// <summary>
        /// The item ID comes first, then the date range.
        /// </summary>
        public List<KO_GetMostItemsOperatedDetails_Result> KO_GetMostItemsOperatedDetails(int ItemID, DateTime DateFrom, DateTime dateTo)
        {
            return this.KO_GetMostItemsOperatedDetails_Result.FromSqlInterpolated($"KO_GetMostItemsOperatedDetails {ItemID} , {DateFrom} , {dateTo} ").ToList();
        }

        /// <summary>
        /// Same two-string pattern as LoginWithPermission, sent to KO_UserLoginWithPermission.
        /// </summary>
        public List<KO_UserLoginWithPermission_Result> KO_UserLoginWithPermission(string username, string password)
        {
            return this.KO_UserLoginWithPermission_Result.FromSqlInterpolated($"KO_UserLoginWithPermission {username} , {password} ").ToList();
        }

        /// <summary>
        /// The procedure runs when the list is read, not at SaveChanges, and this context's change
        /// tracker is not told about any rows it changes. Entities already loaded in this context
        /// keep their old values until they are reloaded.
        /// </summary>
        public async Task<List<KO_UpdatePriceListPrecentageFromMainPriceID_Result>> KO_UpdatePriceListPrecentageFromMainPriceIDAsync(int SelectedPriceList, int Precentage)
        {
            return await this.KO_UpdatePriceListPrecentageFromMainPriceID_Result.FromSqlInterpolated($"KO_UpdatePriceListPrecentageFromMainPriceID {SelectedPriceList} , {Precentage} ").ToListAsync();
        }

        /// <summary>
        /// The same execution rule as the percentage update applies: it runs when the list is read,
        /// and entities already tracked are not refreshed.
        /// </summary>
        public async Task<List<KO_UpdatePriceListByMainPriceList_Result>> KO_UpdatePriceListByMainPriceListAsync(int SelectedPriceList)
        {
            return await this.KO_UpdatePriceListByMainPriceList_Result.FromSqlInterpolated($"KO_UpdatePriceListByMainPriceList {SelectedPriceList} ").ToListAsync();
        }

        /// <summary>
        /// The trailing spaces in the SQL text are harmless. testname is sent as the single
        /// parameter.
        /// </summary>
        public List<AK_GetTestByName_Result> AK_GetTestByName(string testname)
        {
            return AK_GetTestByName_Result.FromSqlInterpolated($"AK_GetTestByName {testname}  ").ToList();
        }

        /// <summary>
        /// The deal ID comes first, then the range, so this call sends a date range as well as the
        /// ID.
        /// </summary>
        public async Task<List<KHA_GetAllVisitsByDeelIDInRange_Result>> KHA_GetAllVisitsByDeelIDInRange(int DeelId, DateTime dateFrom, DateTime dateTo)
        {
            return await this.KHA_GetAllVisitsByDeelIDInRange_Result.FromSqlInterpolated($"KHA_GetAllVisitsByDeelIDInRange {DeelId} , {dateFrom} , {dateTo} ").ToListAsync();
        }

        /// <summary>
        /// This call goes through EKOSQLConnection with explicit SqlParameters instead of EF,
        /// because it needs a table-valued parameter.
        /// </summary>
        public async Task<List<AK_GetTestByStartWith_Result>> AK_GetTestByStartWith(string testname, int priceListId, List<int> ExeclutedSelectedTests)
        {
            // The table is built on every call but is sent only when the list has items.
            DataTable excludedTests = new DataTable();
            // When the list is null or empty, no rows are built and @BranchIds is never added, so
            // the procedure falls back to its own default for that parameter.
            if (ExeclutedSelectedTests != null && ExeclutedSelectedTests.Count > 0)
            {
                // Rows of a structured parameter are matched to the server table type by column
                // position, not by name. The single column here carries the values from
                // ExeclutedSelectedTests.
                excludedTests.Columns.Add("BranchID");
                // The column was added without a type, so DataTable makes it a string column. Each
                // int is stored as text, for example 42 as "42".
                foreach (var item in ExeclutedSelectedTests)
                {
                    excludedTests.Rows.Add(item);
                }
            }

            // Only the connection string is handed over, so the helper cannot take part in a
            // transaction or connection opened on this context.
            var connectionstring = Database.GetConnectionString();
            // @TestCap is typed NVarChar and @TestPriceList Int. A null testname leaves Value as
            // null rather than DBNull.Value, which SqlClient treats as no value supplied.
            List<SqlParameter> parms = new List<SqlParameter>
            {
                new SqlParameter { ParameterName = "@TestCap" , SqlDbType = SqlDbType.NVarChar , Value = testname },
                new SqlParameter { ParameterName = "@TestPriceList" , SqlDbType = SqlDbType.Int , Value = priceListId }
            };
            // Repeats the check above, so the structured parameter is added exactly when the table
            // has rows.
            if (ExeclutedSelectedTests != null && ExeclutedSelectedTests.Count > 0)
            {
                parms.Add(new SqlParameter { ParameterName = "@BranchIds", SqlDbType = SqlDbType.Structured, Value = excludedTests });
            }
            // Rows come back as AK_GetTestByStartWith_Result objects from the helper, not through
            // a DbSet.
            return await EKOSQLConnection.ExecuteStoredProcedureByParams<AK_GetTestByStartWith_Result>(connectionstring, "AK_GetTestByStartWith", parms);
        }

        public async Task<List<UpdateBackDB_Result>> UpdateBackDBTask()
        {
            // Sends the current local time as a 24-hour "HH:mm" string. For example, 9:05 in the
            // evening is sent as "21:05". The date part is not passed.
            return await this.UpdateBackDB.FromSqlInterpolated($"UpdateBackDB {DateTime.Now.ToString("HH:mm")}").ToListAsync();
        }

        public async Task<List<ListOfString>> KO_ListOfString(List<int> listOfBranches)
        {
            DataTable table = new DataTable();
            // A null listOfBranches throws NullReferenceException in the loop below. An empty list
            // sends an empty table.
            table.Columns.Add("BranchID");
            // Each branch ID becomes one row in a string column, for example 3 as "3".
            foreach (var item in listOfBranches)
            {
                table.Rows.Add(item);
            }

            // The parameter name is given without "@", as this helper is called here. The
            // procedure being run is "Best01".
            return await EKOSQLConnection.ExecuteStoredProcedure<DataTable, ListOfString>(Database.GetConnectionString(), "Best01", "BranchIDs", table);
        }

        /// <summary>
        /// Builds two table parameters, one with a row per branch ID and one single-row table of
        /// search filters, then runs AK_Whatsapp through the helper.
        /// </summary>
        public async Task<List<AK_Whatsapp_result>> AK_WhatsappSearch(WhatsappParameters model)
        {

            // Each branch ID becomes one row of the @BranchIds table parameter. A null BranchIDs
            // list throws in the loop.
            DataTable table = new DataTable
            {
                Columns = {
                    { "BranchID" }
                }
            };
            foreach (var item in model.BranchIDs)
            {
                // The BranchID column has no declared type, so each ID is stored as text.
                table.Rows.Add(item);
            }

            // This single-row table carries every filter for the search. Its column order must
            // match the server table type, because rows are bound by position.
            DataTable dt = new DataTable
            {
                Columns = {
                    { "DateFrom" },
                    { "DateTo" },                    
                    { "IsPrinted" },
                    { "IsWhatsapp" },
                    { "WithAllHomeVisits" },
                    { "WithDeel" },
                    { "WithWhatsAppCustomers" },
                    { "IncludeUrgent" },
                    { "WithLater" },
                }
            };
            // Dates are turned into strings through DateToString before entering the table, so the
            // server receives that text form rather than DateTime values.
            dt.Rows.Add(model.DateFrom.DateToString(), model.DateTo.DateToString(), model.IsPrinted, model.IsSentByWhatsapp, model.WithAllHomeVisits, model.WithDeel, model.WithWhatsAppCustomers, model.IncludeUrgent, model.WithLater);
            // Typing the parameters as Structured makes SqlClient send the DataTables as
            // table-valued parameters.
            var branches = new SqlParameter { ParameterName = "@BranchIds", SqlDbType = SqlDbType.Structured, Value = table };
            // @Params receives the one-row filter table built above.
            var Param = new SqlParameter { ParameterName = "@Params", SqlDbType = SqlDbType.Structured, Value = dt };

            var connectionstring = Database.GetConnectionString();
            List<SqlParameter> parms = new List<SqlParameter> { branches, Param };
            // The result type AK_Whatsapp_result has no matching DbSet in this context. Its rows
            // come only from the helper.
            return await EKOSQLConnection.ExecuteStoredProcedureByParams<AK_Whatsapp_result>(connectionstring, "AK_Whatsapp", parms);
        }

        /// <summary>
        /// A null onlineUsrs throws in the loop. An empty list sends an empty OnlineUsers table.
        /// </summary>
        public async Task<List<KHA_GetAllUsersForChat_Result>> GetAllUsersForChat(List<int> onlineUsrs)
        {
            DataTable users = new DataTable();
            users.Columns.Add("ID");
            foreach (var item in onlineUsrs)
            {
                users.Rows.Add(item);
            }
            // Keys are given without "@". The table column "ID" holds the IDs of the users
            // currently online.
            var parameters = new List<(string Key, DataTable obj)> { ("OnlineUsers", users) };
            // Uses the helper overload that takes a list of key-table pairs, here with a single
            // pair.
            return await EKOSQLConnection.ExecuteStoredProcedure<DataTable, KHA_GetAllUsersForChat_Result>(Database.GetConnectionString(), "KHA_GetAllUsersForChat", parameters);

        }

        public async Task<List<AK_CompareStatisticsCharts_Result>> AK_CompareDashboardCharts(List<AK_CompareStatisticsCharts_ParamsDetails> Param)
        {
            // One row per compared period. Each row pairs a date range with the label shown for
            // it, so N entries produce N series from one call.
            DataTable table = new DataTable
            {
                Columns = {
                    { "DateFrom" },
                    { "DateTo" },
                    {"TextLabel" }
                }
            };
            foreach (var item in Param)
            {
                // A null Param list throws here, while an empty list sends an empty table.
                table.Rows.Add(item.DateFrom.DateToString(), item.DateTo.DateToString(), item.TextLabel);
            }
            // The key is given without "@", as in the other calls to this overload.
            var parameters = new List<(string Key, DataTable obj)> { ("ListOfDates", table) };
            return await EKOSQLConnection.ExecuteStoredProcedure<DataTable, AK_CompareStatisticsCharts_Result>(Database.GetConnectionString(), "AK_CompareDashboardCharts", parameters);
        }

        public async Task<List<AK_CompareStatisticsCharts_Result>> AK_CompareDashboardByBranchCharts(List<AK_CompareStatisticsByBranchCharts_ParamsDetails> Param)
        {
            // Same as AK_CompareDashboardCharts, with a BranchID fourth column, so each period can
            // be limited to its own branch.
            DataTable table = new DataTable
            {
                Columns = {
                    { "DateFrom" },
                    { "DateTo" },
                    {"TextLabel" },
                    {"BranchID" }
                }
            };
            // As in AK_CompareDashboardCharts, a null Param throws here. Each row's BranchID lands
            // in the fourth column.
            foreach (var item in Param)
            {
                table.Rows.Add(item.DateFrom.DateToString(), item.DateTo.DateToString(), item.TextLabel, item.BranchID);
            }
            // Uses the same ListOfDates key as AK_CompareDashboardCharts but is sent to
            // AK_CompareDashboardByBranchCharts.
            var parameters = new List<(string Key, DataTable obj)> { ("ListOfDates", table) };
            return await EKOSQLConnection.ExecuteStoredProcedure<DataTable, AK_CompareStatisticsCharts_Result>(Database.GetConnectionString(), "AK_CompareDashboardByBranchCharts", parameters);
        }

        public async Task<List<AK_Revision_Result>> AK_Revision(DateRangeWithBranchsList Param)
        {
            // The date range travels as a one-row table parameter, not as two scalar parameters.
            DataTable DateRange = new DataTable
            {
                Columns = {
                    { "DateFrom" },
                    { "DateTo" },
                }
            };
            // Exactly one row: the caller's DateFrom and DateTo, turned to text by DateToString.
            DateRange.Rows.Add(Param.DateFrom.DateToString(), Param.DateTo.DateToString());

            DataTable BranchIds = new DataTable
            {
                Columns = {
                    { "BranchID" }
                }
            };
            // One row per branch ID, stored as text in the untyped column.
            foreach (var item in Param.BranchIDs)
            {
                BranchIds.Rows.Add(item);
            }

            // Two table parameters are sent together in one call. A null BranchIDs list throws in
            // the loop above, and an empty list sends an empty table.
            var parameters = new List<(string Key, DataTable obj)> { ("BranchIds", BranchIds), ("DateRange", DateRange) };
            return await EKOSQLConnection.ExecuteStoredProcedure<DataTable, AK_Revision_Result>(Database.GetConnectionString(), "AK_Revision", parameters);
        }

        /// <summary>
        /// Builds four tables and eight scalar values into one call to KHA_DailyVisits.
        /// </summary>
        public async Task<List<KHA_DailyVisits_Result>> KHA_DailyVisits(DailyVisitsRequest Param)
        {
            // The date range is a one-row table, sent below under the name @Params rather than
            // @DateRange.
            DataTable DateRange = new DataTable
            {
                Columns = {
                    { "DateFrom" },
                    { "DateTo" },
                }
            };
            DateRange.Rows.Add(Param.DateFrom.DateToString(), Param.DateTo.DateToString());

            DataTable BranchIds = new DataTable
            {
                Columns = {
                    { "BranchID" }
                }
            };
            // A null BranchIDs throws here. An empty list sends an empty @BranchIds table.
            foreach (var item in Param.BranchIDs)
            {
                BranchIds.Rows.Add(item);
            }

            // TestCodes and FollowResults both use a single column named ID.
            DataTable TestCodes = new DataTable
            {
                Columns = {
                    { "ID" }
                }
            };
            // A null TestCodes list is sent as an empty table, not as NULL. FollowResults below is
            // handled the same way. BranchIDs has no such check and throws when null.
            if(Param.TestCodes != null)
            foreach (var item in Param.TestCodes)
            {
                    // Each test code becomes one text row, for example 120 as "120".
                    TestCodes.Rows.Add(item);
            }

            DataTable FollowResults = new DataTable
            {
                Columns = {
                    { "ID" }
                }
            };
            if (Param.FollowResults != null)
                foreach (var item in Param.FollowResults)
                {
                    // Each follow-up value is added in the same way, one text row per item.
                    FollowResults.Rows.Add(item);
                }
            var connectionstring = Database.GetConnectionString();
            // Scalar flags go as Bit and the day-serial bounds as Int. The names must match the
            // procedure's parameters, since ExecuteStoredProcedureByParams passes them by name.
            List<SqlParameter> parms = new List<SqlParameter>
            {
                new SqlParameter { ParameterName = "@BranchIds" , SqlDbType = SqlDbType.Structured , Value = BranchIds },
                new SqlParameter { ParameterName = "@Params" , SqlDbType =SqlDbType.Structured , Value = DateRange},
                new SqlParameter { ParameterName = "@TestCodes" , SqlDbType =SqlDbType.Structured , Value = TestCodes},
                new SqlParameter { ParameterName = "@MoreThan1000Point" ,SqlDbType = SqlDbType.Bit , Value = Param.MoreThan1000Point},
                new SqlParameter { ParameterName = "@ForReview" , SqlDbType =SqlDbType.Bit , Value = Param.ForReview},
                new SqlParameter { ParameterName = "@ForRevision" , SqlDbType = SqlDbType.Bit , Value = Param.ForRevision},
                new SqlParameter { ParameterName = "@FollowResults" , SqlDbType = SqlDbType.Structured , Value = FollowResults},
                new SqlParameter { ParameterName = "@DaySerialFrom" , SqlDbType =SqlDbType.Int , Value = Param.DayserialFrom},
                new SqlParameter { ParameterName = "@DaySerialTo" , SqlDbType =SqlDbType.Int , Value = Param.DayserialTo},
                new SqlParameter { ParameterName = "@CulturOnly" , SqlDbType =SqlDbType.Bit , Value = Param.CulturOnly},
                new SqlParameter { ParameterName = "@LabToLab" , SqlDbType =SqlDbType.Bit , Value = Param.LabToLabOnly},
                new SqlParameter { ParameterName = "@WithoutTitle" , SqlDbType =SqlDbType.Bit , Value = Param.WithoutTitle},
            };

            // The result rows come from the helper as KHA_DailyVisits_Result objects.
            return await EKOSQLConnection.ExecuteStoredProcedureByParams<KHA_DailyVisits_Result>(connectionstring, "KHA_DailyVisits", parms);
        }

        /// <summary>
        /// Takes the same inputs and builds the same table shapes as AK_Revision, but sends them to
        /// AK_Review and reads the rows into AK_Review_Result.
        /// </summary>
        public async Task<List<AK_Review_Result>> AK_Review(DateRangeWithBranchsList Param)
        {
            DataTable DateRange = new DataTable
            {
                Columns = {
                    { "DateFrom" },
                    { "DateTo" },
                }
            };
            // A single row holds both bounds as text.
            DateRange.Rows.Add(Param.DateFrom.DateToString(), Param.DateTo.DateToString());

            DataTable BranchIds = new DataTable
            {
                Columns = {
                    { "BranchID" }
                }
            };
            foreach (var item in Param.BranchIDs)
            {
                BranchIds.Rows.Add(item);
            }

            // The two tables are passed under the keys BranchIds and DateRange, as in AK_Revision.
            var parameters = new List<(string Key, DataTable obj)> { ("BranchIds", BranchIds), ("DateRange", DateRange) };
            return await EKOSQLConnection.ExecuteStoredProcedure<DataTable, AK_Review_Result>(Database.GetConnectionString(), "AK_Review", parameters);
        }

        /// <summary>
        /// Builds the exclusion table and five parameters for GetFileCodeForCollection.
        /// </summary>
        public async Task<List<GetFileCodeForCollection_Result>> GetFileCodeForCollection(OpenCollectionFiles model)
        {
            DataTable table = new DataTable
            {
                Columns = {
                    {"IntNumber" }
                }
            };
            // An empty table is never sent. When no exclusions are given, the table holds the
            // single value 8000008.
            if(model.Execlude != null && model.Execlude.Count > 0)
            {
                foreach (var item in model.Execlude)
                {
                    // Each excluded value becomes one row in the string-typed IntNumber column,
                    // for example 15 as "15".
                    table.Rows.Add(item);
                }
            }
            else
            {
                table.Rows.Add(8000008);
            }

            var connectionstring = Database.GetConnectionString();
            // @Date is DateTime.Now at the moment of the call, taken from the local clock of the
            // machine running this code rather than supplied by the caller.
            List<SqlParameter> parms = new List<SqlParameter>
            {
                new SqlParameter { ParameterName = "@DaySerialFrom" , SqlDbType = SqlDbType.NVarChar , Value = model.From},
                new SqlParameter { ParameterName = "@DaySerialTo" , SqlDbType =SqlDbType.Int , Value = model.To },
                new SqlParameter { ParameterName = "@BranchId" , SqlDbType =SqlDbType.Int ,Value = model.BranchId },
                new SqlParameter { ParameterName = "@Date" , SqlDbType = SqlDbType.DateTime  , Value = DateTime.Now},
                new SqlParameter { ParameterName = "@ExecludedDaySerial" , SqlDbType = SqlDbType.Structured  , Value = table}
            };

            return await EKOSQLConnection.ExecuteStoredProcedureByParams<GetFileCodeForCollection_Result>(connectionstring, "GetFileCodeForCollection", parms);
        }

        /// <summary>
        /// A null ListOfCodes or PriceListId throws in its loop. Empty lists send empty tables.
        /// </summary>
        public async Task<List<AK_GetPriceForTestsByListOfTestCode_Result>> AK_GetPriceForTestsByListOfTestCode(List<int> ListOfCodes, List<int> PriceListId)
        {
            DataTable table = new DataTable
            {
                Columns = {
                    {"ID" }
                }
            };
            foreach (var item in ListOfCodes)
            {
                table.Rows.Add(item);
            }
            DataTable PriceTable = new DataTable
            {
                Columns = {
                    {"ID" }
                }
            };
            foreach (var item in PriceListId)
            {
                PriceTable.Rows.Add(item);
            }

            // Both tables use a single "ID" column. One table carries price list IDs and the other
            // carries test codes, and the key names select which procedure parameter each fills.
            var parameters = new List<(string Key, DataTable obj)> { ("PriceListID", PriceTable), ("ListOfTestCode", table) };
            return await EKOSQLConnection.ExecuteStoredProcedure<DataTable, AK_GetPriceForTestsByListOfTestCode_Result>(Database.GetConnectionString(), "AK_GetPriceForTestsByListOfTestCode", parameters);
        }

        /// <summary>
        /// Follows the same null and empty rules as AK_GetPriceForTestsByListOfTestCode.
        /// </summary>
        public async Task<List<KO_GetPriceForTestsByListOfTestCode_Result>> KO_GetPriceForTestsByListOfTestCode(List<int> ListOfCodes, List<int> DealListIds)
        {
            DataTable table = new DataTable
            {
                Columns = {
                    {"ID" }
                }
            };
            foreach (var item in ListOfCodes)
            {
                table.Rows.Add(item);
            }
            DataTable DealTable = new DataTable
            {
                Columns = {
                    {"ID" }
                }
            };
            foreach (var item in DealListIds)
            {
                DealTable.Rows.Add(item);
            }

            // Same shape as AK_GetPriceForTestsByListOfTestCode, except that the second table
            // carries deal IDs under the key "DealIds".
            var parameters = new List<(string Key, DataTable obj)> { ("DealIds", DealTable), ("ListOfTestCode", table) };
            return await EKOSQLConnection.ExecuteStoredProcedure<DataTable, KO_GetPriceForTestsByListOfTestCode_Result>(Database.GetConnectionString(), "KO_GetPriceForTestsByListOfTestCode", parameters);
        }

        /// <summary>
        /// Sends three scalar values and one test-code table to KO_GetVisitPerepration.
        /// </summary>
        public async Task<List<KO_GetVisitPerepration>> KO_GetVisitPerepration(DateTime CreatedDate, string CustomerCode, int BracnhId, List<int> ListOfCodes)
        {
            DataTable table = new DataTable
            {
                Columns = {
                    {"ID" }
                }
            };
            // A null ListOfCodes throws here, while an empty list sends an empty @lisOfTestCode
            // table.
            foreach (var item in ListOfCodes)
            {
                table.Rows.Add(item);
            }

            var connectionstring = Database.GetConnectionString();
            // @CreatedDate is typed DateTime and carries the full value, time of day included.
            // @CustomerCode is NVarChar and @BranchId Int.
            List<SqlParameter> parms = new List<SqlParameter>
            {
                new SqlParameter { ParameterName = "@CreatedDate" , SqlDbType = SqlDbType.DateTime , Value = CreatedDate},
                new SqlParameter { ParameterName = "@CustomerCode" , SqlDbType =SqlDbType.NVarChar , Value = CustomerCode },
                new SqlParameter { ParameterName = "@BranchId" , SqlDbType =SqlDbType.Int ,Value = BracnhId },
                new SqlParameter { ParameterName = "@lisOfTestCode" , SqlDbType = SqlDbType.Structured  , Value = table}
            };

            // Rows come back from the helper as KO_GetVisitPerepration objects.
            return await EKOSQLConnection.ExecuteStoredProcedureByParams<KO_GetVisitPerepration>(connectionstring, "KO_GetVisitPerepration", parms);
        }
    }
}
