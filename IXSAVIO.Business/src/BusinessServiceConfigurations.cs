/*
 * Registers the business, lookup and Excel services with the dependency injection container, so
 * constructors such as SearchServices' can receive them. Every registration in this method is
 * scoped: a resolved service lives for one DI scope and is shared by all consumers inside it. The
 * method returns the same collection, so it can be chained with other setup calls.
 */
using IXSAVIO.Business.BusinessLayersBLL.Modules.Chat;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Customer;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Doctors;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Logging;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups;
using IXSAVIO.Business.BusinessLayersBLL.Modules.MedicalTests;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Monitors;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Secuirty;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Search;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Visit;
using IXSAVIO.Business.BusinessLayersBLL.Modules.WhatsApp;
using IXSAVIO.Business.Helper;
using IXSAVIO.Model.Model;
using Microsoft.Extensions.DependencyInjection;
using IXSAVIO.Excel.Services;
using IXSAVIO.Excel.Utils;
using Utils.Services;

namespace IXSAVIO.Business
{
    public static class BusinessServiceConfigurations
    {
        /// <summary>
        /// SearchServices' service dependencies, ICustomerBLL, IDoctorsBLL, IUserBLL,
        /// IMedicalTestsBLL, IVisitBLL, IWhatsappBLL and IReviewBLL, are all registered in this
        /// method. Changing one of their implementations here changes what SearchServices receives.
        /// </summary>
        public static IServiceCollection AddBLLServices(this IServiceCollection Services)
        {
            #region Monitors
            Services.AddScoped<IDailyVisitsBLL, DailyVisitsBLL>();
            #endregion
            #region Chat
            Services.AddScoped<IChatUsersBLL, ChatUsersBLL>();
            #endregion
            #region Lookups
            Services.AddScoped<IAccountantPaymentCategoryBLL,AccountantPaymentCategoryBLL>();
            Services.AddScoped<IAccountantPaymentBLL,AccountantPaymentBLL>();
            Services.AddScoped<IDoctorsBLL, DoctorsBLL>();
            Services.AddScoped<IPermissionsBLL, PermissionsBLL>();
            Services.AddScoped<IUserPermissionsBLL, UserPermissionsBLL>();
            Services.AddScoped<IUserBLL, UserBLL>(); 
            #endregion
            #region MedicalTests
            Services.AddScoped<IPriceListsBLL, PriceListsBLL>();
            Services.AddScoped<IMedicalTestsBLL, MedicalTestsBLL>(); 
            #endregion
            #region Monitors
            Services.AddScoped<IIssueTrackerBLL, IssueTrackerBLL>();
            Services.AddScoped<IReviewBLL, ReviewBLL>();
            Services.AddScoped<IRevisionBLL, RevisionBLL>();
            Services.AddScoped<ISamplingBLL, SamplingBLL>();
            Services.AddScoped<IWhatsappBLL, WhatsappBLL>();
            // Consumers that ask for ISendWhatsapp get IXSAVIOMessegingSenderBLL, resolved per
            // scope like the WhatsappBLL above it.
            Services.AddScoped<ISendWhatsapp, IXSAVIOMessegingSenderBLL>();
            #endregion
            #region Visit
            Services.AddScoped<IOperationEventBLL, OperationEventBLL>();
            Services.AddScoped<IReportsBLL, ReportsBLL>();
            #endregion
            #region Secuirty
            Services.AddScoped<IProfileBLL, ProfileBLL>();
            Services.AddScoped<ISecuirtyBLL, SecuirtyBLL>();
            #endregion
            #region Customer
            Services.AddScoped<ICustomerBLL, BusinessLayersBLL.Modules.Customer.CustomerBLL>(); 
            #endregion
            #region Visit
            Services.AddScoped<IVisitBLL, VisitBLL>(); 
            Services.AddScoped<IHomeVisitBLL, HomeVisitBLL>();
            #endregion
            #region Monitors
            Services.AddScoped<IStatisticsBLL, StatisticsBLL>(); 
            #endregion
            #region Logging
            Services.AddScoped<ILoggingBLL, LoggingBLL>(); 
            #endregion
            #region Visits
            Services.AddScoped<ILaterCatchBLL, LaterCatchBLL>(); 
            #endregion
            #region Search
            // OpenCustomerFile is scoped, but its ConfigList is static. Once the first instance
            // loads the configuration, every later scope reuses it.
            Services.AddScoped<ISearchServices, SearchServices>(); 
            Services.AddScoped<IOpenCustomerFile, OpenCustomerFile>(); 
            #endregion
            #region Lookups
            // Each closed generic LookUpsBLL<T> is registered on its own line, so a new lookup
            // entity type needs its own line here to be injected through ILookUpsBLL<T>.
            Services.AddScoped<ILookUpsBLL<Membership>, LookUpsBLL<Membership>>();
            Services.AddScoped<ILookUpsBLL<Deel>, LookUpsBLL<Deel>>();
            Services.AddScoped<ILookUpsBLL<Title>, LookUpsBLL<Title>>();
            Services.AddScoped<ILookUpsBLL<TestVacutainer>, LookUpsBLL<TestVacutainer>>();
            Services.AddScoped<ILookUpsBLL<Membership>, LookUpsBLL<Membership>>();
            Services.AddScoped<ILookUpsBLL<Title>, LookUpsBLL<Title>>();
            Services.AddScoped<IDeelBLL, DeelBLL>();
            Services.AddScoped<IMembershipBLL, MembershipBLL>();
            Services.AddScoped<ITitleBll, TitleBll>();
            Services.AddScoped<IVacutianerBLL, VacutianerBLL>();
            Services.AddScoped<ITestDepartmentBLL, TestDepartmentBLL>();
            Services.AddScoped<ITestSampleTypeBLL, TestSampleTypeBLL>();
            #endregion
            #region Excel
            // The Excel services are wired by the same call, so any host that calls AddBLLServices
            // also gets IExcelService and IExportService.
            Services.AddScoped<IExcelService, ExcelService>();
            Services.AddScoped<IExportService, ExportService>();
            #endregion
            return Services;
        }
    }
}
