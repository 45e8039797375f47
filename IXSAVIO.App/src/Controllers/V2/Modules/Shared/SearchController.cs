/*
 * Handles quick-code searches, a user's recent searches and a fixed test report layout at
 * Search/{action}. QuickCode stamps the request with the id from GetUserID, starts a background
 * log of the request, and then awaits ISearchServices for the result. Recent searches also use
 * GetUserID rather than any value from the client. GetTestReport calls no service and returns the
 * same HTML table and CSS on every call, wrapped in TestReportCSSHTML.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using IXSAVIO.App.Controllers;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Logging;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Search;
using IXSAVIO.Logger.Helper;
using IXSAVIO.Logger.Model;
using IXSAVIO.Model.Model;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace IXSAVIO.App.Controllers.V2.Modules.Shared
{
    [Route("[Controller]/[action]")]
    public class SearchController : MYEKOAPIControllerBase
    {
        private readonly IMapper _mapper;
        private readonly ISearchServices service;
        private readonly ILoggingBLL logService;

        public SearchController(IHttpContextAccessor httpContextAccessor, IMapper mapper,
            ISearchServices service, ILoggingBLL logService
            ) : base(httpContextAccessor)
        {
            _mapper = mapper;
            this.service = service;
            this.logService = logService;
        }

        /// <summary>
        /// Returns a string-keyed dictionary built by AdvancedQuickCode, whose keys and values
        /// depend entirely on that service.
        /// </summary>
        [HttpPost]
        public async Task<Dictionary<string, object>> QuickCode(QuicCodeRequest model)
        {
            // Overwrites any UserId the client sent, so the log and the search both use the id
            // from GetUserID.
            model.UserId = GetUserID();
            // Logging starts before the search and is not awaited, so it runs alongside
            // AdvancedQuickCode. The whole request model is logged, with the client-supplied
            // ClientDate as its timestamp.
            _ = Task.Run(() => logService.SaveOperationLog(model.UserId,
                LogHandler.LogHandlerFunc(PageEnum.QuicCode, LogDataTypeEnum.QuickCode, model),
                model.ClientDate, model));
            return await service.AdvancedQuickCode(model);
        }

        /// <summary>
        /// The userid query parameter is ignored, and results are for the id returned by GetUserID.
        /// </summary>
        [HttpGet]
        public List<AK_GetLastSearchsForUser_Result> GetLastSearchForUser(int userid)
        {
            return service.GetGetLastSearchsForUser(GetUserID());
        }


        /// <summary>
        /// Both strings are built fresh on each call, and nothing in them depends on the request or
        /// the user.
        /// </summary>
        [HttpGet]
        public TestReportCSSHTML GetTestReport()
        {
            // The markup holds the placeholder tokens #Title1#, #Res1#, #Title2# and #Res2#, which
            // this method leaves unreplaced. The remaining rows have fixed names and a result of
            // 0. The $ prefix changes nothing here because the text contains no braces.
            string html = $@" <table class=""table"">
            <tr class=""row1"">
                    <td class=""MergeCells"" colspan=""3""></td>
                    <td><u>Normal Range</u></td>
            </tr>
            <tr class=""row2"" id=""row2"">
                <td class=""name"">#Title1#</td>
                <td><span class=""input"">#Res1#</span></td>
                <td class=""unit"">mg/dl</td>
                <td class=""normalrange"">( Up to  1.0  mg/dl )</td>
            </tr>
            <tr class=""row3"" id=""row3"">
                <td class=""name"">#Title2#</td>
                <td><span>#Res2#</span></td>
                <td class=""unit"">mg/dl</td>
                <td class=""normalrange""class=""normalrange"">( Up to 0.25  mg/dl )</td>
            </tr>
            <tr class=""row4"" id=""row4"">
                <td class=""name"">Indirect S. bilirubin</td>
                <td><span>0</span></td>
                <td class=""unit"">mg/dl</td>
                <td></td>
            </tr>
            <tr class=""row5"" id=""row5"">
                <td class=""name"">Total S. protein</td>
                <td><span>0</span></td>
                <td class=""unit"">gm/dl</td>
                <td class=""normalrange"">( 6.6 - 8.3 gm/dl )</td>
            </tr>
            <tr class=""row6"" id=""row6"">
                <td class=""name"">Serum albumin</td>
                <td><span>0</span></td>
                <td class=""unit"">gm/dl</td>
                <td class=""normalrange"">( 3.5 - 5.0 gm/dl )</td>
            </tr>
            <tr class=""row7"" id=""row7"">
                <td class=""name"">Serum globulin</td>
                <td><span>0</span></td>
                <td class=""unit"">gm/dl</td>
                <td></td>
            </tr>
            </tr>
            <tr class=""row8"" id=""row8"">
                <td class=""name"">A / G  ratio</td>
                <td><span>0</span></td>
                <td></td>
                <td class=""normalrange""class=""normalrange"">( More  than    1.0 )</td>
            </tr>
            <tr class=""row9"" id=""row9"">
                <td class=""name"">S.G.P.T ( ALT )</td>
                <td><span>0</span></td>
                <td class=""unit"">u /l</td>
                <td class=""normalrange""class=""normalrange"">( Up to  45      U/I )</td>
            </tr>
            <tr class=""row10"" id=""row10"">
            <td class=""name"">S.G.O.T ( AST )</td>
            <td><span>0</span></td>
            <td class=""unit"">u /l</td>
            <td class=""normalrange""class=""normalrange"">( Up to 40 U/I )</td>
            </tr>
            <tr class=""row11"" id=""row11"">
                    <td class=""name"">Alk. Phosphatase</td>
                    <td><span>0</span></td>
                    <td class=""unit"">u/l</td>
                    <td class=""normalrange"">Adult ( 100 - 290 U/I )<br>Child ( Up to 1200 U/I ) </td>
            </tr>
        </table>
        <br><br>
        <div><p class=""comment1"">Confirmed Twice.</p><br>
             <p class=""comment2"">The Sampling Outside The Lab.</p>
             <p class=""comment3"">العينة من خارج المعمل على مسئولية المريض</p>
        </div>";

            // Braces are doubled because the string is interpolated, so {{border: none;}} becomes
            // {border: none;} in the returned CSS. Selectors such as .row1, .name, .unit,
            // .normalrange and .comment1 to .comment3 match class names in the HTML above.
            string css = $@" .table, th, td {{border: none; border-collapse: collapse;}}
td {{border: 1px ;padding: 5px;height: 10px;}}
.row1 {{border: #ffffff;font-size: 30px;text-align: center; font-family: 'Times New Roman', Times, serif;font-style: italic;font-weight: bold;}}
.MergeCells {{width: 400px;}}
.name {{font-size: 25px;text-align: left;width: 230px; font-family: 'Times New Roman', Times, serif;font-style: italic;font-weight: bold;}}
.result {{border: #ffffff;padding: 15px; text-align: center;font-size: 30px;width: 60px;height: 20px; font-family: 'Times New Roman', Times, serif;font-style: italic;font-weight: bold;}}
.normalrange {{font-size: 22px;text-align: center;height: 20px;width: 250px; font-family: 'Times New Roman', Times, serif;font-style: italic;font-weight: bold;}}
.unit {{font-size: 22px;text-align: center;width: 80px;height: 20px; font-family: 'Times New Roman', Times, serif;font-style: italic;font-weight: bold;}}
.comment1 {{font-size: 35px;text-align:center;font-family: 'Times New Roman', Times, serif;font-style: italic;font-weight: bold;text-decoration: underline;}}
.comment2 {{margin: 0;padding: 0;font-size: 22px; font-style: italic; font-family: 'Times New Roman', Times, serif; text-align: left; text-decoration: underline; font-weight: bold;}}
.comment3 {{margin: 0;padding: 0;font-size: 20px; font-style: italic; font-family: 'Times New Roman', Times, serif; text-align: left; text-decoration: underline; font-weight: bold;}}
";
            // HTML and CSS are kept in separate properties rather than combined into one document.
            return new TestReportCSSHTML()
            {
                HTML = html,
                CSS = css
            };
        }






    }

    /// <summary>
    /// Plain carrier for the report markup and its stylesheet, with both properties set together by
    /// GetTestReport.
    /// </summary>
    public class TestReportCSSHTML
    {
        public string HTML { get; set; }
        public string CSS { get; set; }
    }
}
