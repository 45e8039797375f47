using System;
using System.Collections.Generic;
using System.Linq;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel;
using IXSAVIO.Util;

using System.Data.SqlClient;
using IXSAVIO.Logger;
using System.Dynamic;
using System.IO;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json.Serialization;

namespace IXSAVIO.Business
{
    /// <summary>
    /// The class keeps no fields of its own: LabID goes to the base constructor, and every method
    /// builds a fresh context from conString inside a using block, so calls can run in any order.
    /// </summary>
    public class SettingsBLL : IXSAVIO.Business.IXSAVIOBaseBLL
    {
        /// <summary>
        /// Passes LabID straight to the base class and does nothing else.
        /// </summary>
        public SettingsBLL(string LabID) : base(LabID)
        {
        }

        /// <summary>
        /// ToList reads every row from KO_GetDataModificationDateAndVersion while the context is
        /// still open, because the context is disposed as soon as the using block ends.
        /// </summary>
        public List<KO_GetDataModificationDateAndVersion_Result> GetAllDataModificationDateAndVersions()
        {
            using(MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                List<KO_GetDataModificationDateAndVersion_Result> VNs = db.KO_GetDataModificationDateAndVersion().ToList();
                return VNs;
            }
        }

        /// <summary>
        /// Takes the INSERT statements that the InsertGenerator procedure produces for tableName,
        /// writes them to a dated text file in a Backups folder, and returns the same rows to the
        /// caller.
        /// </summary>
        public List<InsertGenerator_Result> GetBackUpForTable(string tableName)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                List<InsertGenerator_Result> dataList = db.InsertGenerator(tableName).ToList();
                // Output is built by concatenation, one statement per row, so N rows give a file
                // of N lines, each ending in Environment.NewLine.
                string Output = "";
                foreach (var item in dataList)
                {
                    // Each generated INSERT goes on its own line; an empty result writes an empty
                    // file and still returns an empty list.
                    Output += item.InsertStatment+System.Environment.NewLine;
                }

                // Backups live beside the executing assembly, not in the working directory, so the
                // location follows where the binaries are deployed.
                string fileroot = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + "Backups";

                // WriteAllText does not create missing directories, so the folder is created first
                // on a deployment that has no Backups folder yet.
                if (!System.IO.Directory.Exists(fileroot))
                    System.IO.Directory.CreateDirectory(fileroot);

                // File name embeds the table name and today's date, so a second backup of the same
                // table on the same day overwrites the first; the table name is interpolated
                // directly, so separators or ".." in it would escape the Backups folder.
                string filepath = String.Format("{0}/BackUpFor_{1}_{2}.txt",fileroot, tableName, DateTime.Now.ToString("yyyy-MM-dd") );

                // Root is normalised to end in exactly one separator so that a sibling such as
                // "BackupsX" cannot pass the prefix test below; the comparison ignores case
                // because Windows paths do.
                string fullRoot = Path.GetFullPath(fileroot).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // Checked after the insert statements are generated but before anything is
                // written, so a rejected name still ran the generator but never touches disk.
                if (!Path.GetFullPath(filepath).StartsWith(fullRoot, StringComparison.OrdinalIgnoreCase))
                    throw new ArgumentException("Invalid table name for backup file.", nameof(tableName));

                // Written in one call from the finished string, so a failure while generating the
                // rows leaves no partial file behind.
                System.IO.File.WriteAllText(filepath, Output);

                // Returns the generated rows rather than the path; the file's location is known
                // only from the naming rule above.
                return dataList;
            }
        }


        /// <summary>
        /// Returns every row of the KO_GetAllTests procedure, read into a list before the context
        /// closes.
        /// </summary>
        public List<KO_GetAllTests_Result> GetAllTests()
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                List<KO_GetAllTests_Result> tests = db.KO_GetAllTests().ToList();
                return tests;
            }
        }

        /// <summary>
        /// Inserts the setting as given and returns SaveChanges' affected-row count, boxed as
        /// object; exceptions from SaveChanges are not caught here and reach the caller.
        /// </summary>
        public object SaveSetting(Setting setting)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                db.Settings.Add(setting);
                return db.SaveChanges();

            }
        }

        /// <summary>
        /// Removes the first setting with the key; if none matches, FirstOrDefault gives null and
        /// Remove throws before anything is saved.
        /// </summary>
        public object DeleteSetting(string key)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var Setting = db.Settings.Where(s => s.SettingKey == key).FirstOrDefault();
                db.Settings.Remove(Setting);
                return db.SaveChanges();

            }
        }

        /// <summary>
        /// Loads all departments, sample types and vacutainers in three separate queries and
        /// returns them together as one anonymous object whose properties are named Departs,
        /// Samples and Vacutainers, the names a serializer will emit.
        /// </summary>
        public object GetTestDeparts()
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var Departs = db.departs.Select(D => D).ToList();
                var Samples = db.samples.Select(S => S).ToList();
                var Vacutainers = db.vacutianers.Select(V => V).ToList();
                var Details = new
                {
                    Departs = Departs,
                    Samples = Samples,
                    Vacutainers = Vacutainers,
                };

                return Details;
            }
        }

        /// <summary>
        /// The dates go to KO_TestStatistics as strings, unparsed; only the first result row is
        /// returned, or null when the procedure returns none.
        /// </summary>
        public KO_TestStatistics_Result GetTestStatistics(int TestCode, int BranchID, int PriceListID, string DateFrom, string DateTo)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var result = db.KO_TestStatistics(TestCode, BranchID, PriceListID, DateFrom, DateTo).FirstOrDefault();
                return result;
            }
        }

        /// <summary>
        /// One row for each price list, taken from KO_TestPriceInAllListsByTestCode for the given
        /// test code.
        /// </summary>
        public List<KO_TestPriceInAllListsByTestCode_Result> AllTestPrice(int testcode)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var tests = db.KO_TestPriceInAllListsByTestCode(testcode).ToList();
                return tests;
            }
        }

        /// <summary>
        /// Excludes testcode from price list docid by inserting a TestsExcludedFromTestPrices row
        /// with the current local time and CreatedBy fixed at 1, whoever the caller is. No existing
        /// exclusion is looked for, so a second call adds a second row unless the database refuses
        /// it.
        /// </summary>
        public object ExcludFromReportAndList(int docid, int testcode)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                db.TestsExcludedFromTestPrices.Add(new TestsExcludedFromTestPrice
                {
                    CreatedBy = 1,
                    CreatedDate = DateTime.Now,
                    PriceListID = docid,
                    TestCode = testcode
                });
                return db.SaveChanges();
            }
        }

        /// <summary>
        /// Undoes ExcludFromReportAndList by removing the first exclusion row that matches both
        /// docid and testcode; when there is none, Remove receives null and throws.
        /// </summary>
        public object ExcludFromExclud(int docid, int testcode)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                db.TestsExcludedFromTestPrices.Remove(db.TestsExcludedFromTestPrices.Where(x => x.PriceListID == docid && x.TestCode == testcode).FirstOrDefault());
                return db.SaveChanges();

            }

        }

        /// <summary>
        /// OrderBy is handed to KO_GetAllExcludedFromTestPrice unchanged; this method neither
        /// checks nor interprets it.
        /// </summary>
        public List<KO_GetAllExcludedFromTestPrice_Result> GetAllExcludedFromTestPriceByTestPriceID(int LPriceID, string OrderBy)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var Exludedlist = db.KO_GetAllExcludedFromTestPrice(LPriceID, OrderBy).ToList();
                return Exludedlist;
            }
        }

        /// <summary>
        /// Changes only TestName on the tracked row; unlike SaveTest it neither bumps TestsVersion
        /// nor flags the JS file. A test code with no row gives null and the assignment throws.
        /// </summary>
        public object UpdateTestName(int testCode, string testName)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                Test test = db.Tests.Where(t => t.TestCode == testCode).FirstOrDefault();
                test.TestName = testName;
                return db.SaveChanges();

            }
        }

        /// <summary>
        /// Stores the flag as the lowercase strings "true" or "false", the same spelling SaveTest
        /// and the other JS-flag methods write. Throws if the setting row does not exist.
        /// </summary>
        public void UpdateJsFile(bool value)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                Setting setting = db.Settings.Where(se => se.SettingKey == "JsFileOnServerNeedUpdate").FirstOrDefault();
                setting.SettingValue = value ? "true" : "false";
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Inserts the group exactly as passed in and returns the affected-row count.
        /// </summary>
        public object SaveNewReportGroup(ReportGroup model)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                db.ReportGroups.Add(model);
                return db.SaveChanges();
            }
        }

        /// <summary>
        /// Returns the affected-row count from whichever branch runs: 1 when a membership row is
        /// added or moved.
        /// </summary>
        public object AddTestInGroup(int testCode, int reportGroupID)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                // A test belongs to at most one report group: if a row already exists for the test
                // it is moved to the new group instead of adding a second row.
                var test = db.ReportGroupTests.Where(c => c.TestCode == testCode).FirstOrDefault();
                if (test == null)
                {
                    db.ReportGroupTests.Add(new ReportGroupTest
                    {
                        ReportGroupID = reportGroupID,
                        TestCode = testCode
                    });
                    return db.SaveChanges();
                }

                // Only ReportGroupID changes on the existing row; if the test is already in this
                // group the value does not differ, EF Core detects no change, and SaveChanges
                // returns 0.
                test.ReportGroupID = reportGroupID;
                return db.SaveChanges();
            }
        }

        /// <summary>
        /// Removes the test's group membership when there is one and returns 1; with no membership
        /// it returns 0 without saving anything.
        /// </summary>
        public object DeleteTestFromGroup(int testCode)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var test = db.ReportGroupTests.Where(c => c.TestCode == testCode).FirstOrDefault();
                if (test != null)
                {
                    db.ReportGroupTests.Remove(test);
                    return db.SaveChanges();
                }

                return 0;
            }
        }

        public object DeleteReportGroup(int id)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                // Member rows are removed before the group so the delete does not leave tests
                // pointing at a missing group; both go in one SaveChanges.
                var tests = db.ReportGroupTests.Where(s => s.ReportGroupID == id).ToList();
                db.ReportGroupTests.RemoveRange(tests);
                // If no group has this id, Group is null and Remove throws, so even the member
                // rows staged above are never deleted.
                var Group = db.ReportGroups.Where(s => s.ReportGroupID == id).FirstOrDefault();
                db.ReportGroups.Remove(Group);
                return db.SaveChanges();

            }
        }

        /// <summary>
        /// Returns the plain ReportGroups rows; GetAllReportGroupsDetails below returns the
        /// KO_GetAllReportGroupsDetails procedure's rows instead.
        /// </summary>
        public object GetAllReportGroups()
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var ReportGroups = db.ReportGroups.ToList();
                return ReportGroups;
            }

        }

        public List<KO_GetAllReportGroupsDetails_Result> GetAllReportGroupsDetails()
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var ReportGroups = db.KO_GetAllReportGroupsDetails().ToList();
                return ReportGroups;
            }

        }

        /// <summary>
        /// Like UpdateTestName, this changes one column only and leaves TestsVersion and the JS
        /// flag as they are; an unknown code throws on the null test.
        /// </summary>
        public object UpdateTestCap(int testCode, string testCap)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                Test test = db.Tests.Where(t => t.TestCode == testCode).FirstOrDefault();
                test.TestCap = testCap;
                return db.SaveChanges();

            }
        }

        /// <summary>
        /// orderBy is passed unchanged to KO_LoadAllTestsByPriceListID; the rows come back as a
        /// list typed as object.
        /// </summary>
        public object AllTestPricesByPriceListID(int priceListID, string orderBy)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var tests = db.KO_LoadAllTestsByPriceListID(priceListID, orderBy).ToList();
                return tests;
            }
        }

        public object DeleteTest(int testCode)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                Test test = db.Tests.Where(t => t.TestCode == testCode).FirstOrDefault();
                // Deleting is a soft delete that only clears isActive; prices and results stay,
                // and the JS file is marked for regeneration in the same save.
                test.isActive = false;

                // TestsVersion is not incremented here, unlike in SaveTest. A missing test or
                // setting row throws before SaveChanges, so nothing changes; normally two rows are
                // saved and 2 is returned, but if the test is already inactive and the flag
                // already "true", no change is detected and 0 is returned.
                Setting setting = db.Settings.Where(x => x.SettingKey == "JsFileOnServerNeedUpdate").FirstOrDefault();
                setting.SettingValue = "true";
                return db.SaveChanges();

            }

        }

        /// <summary>
        /// The whole merge is left to KO_MergeTests, and its result is returned as is; nothing is
        /// staged in the context, so no SaveChanges is called.
        /// </summary>
        public object MergTest(int fromTestCode, int toTestCode)
        {
            using(MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                return db.KO_MergeTests(fromTestCode, toTestCode);
            }
        }

        /// <summary>
        /// A model.TestCode of 0 creates a new test; any other value edits that test. In both cases
        /// the test's price rows are rebuilt from model.Prices and the tests data is marked as
        /// changed, all in one SaveChanges.
        /// </summary>
        public object SaveTest(TestVM model)
        {
            // Every new test gets this fixed TestPrice; the amounts that differ from list to list
            // are the netvalue fields of the prices_det rows built from model.Prices.
            int Price = 10;
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                // Holds the code that the price rows and the configuration row are tied to: either
                // the new max + 1 code or the edited test's own code.
                int TestID = 0;
                if (model.TestCode == 0)
                {
                    // New test codes are the current maximum plus one, read outside any lock; two
                    // concurrent saves can pick the same code, and the unique-key branch below
                    // reports that as 0. Max throws on an empty Tests table.
                    TestID = db.Tests.Max(x => x.TestCode) + 1;
                    // Most columns get fixed defaults and only the fields listed from model come
                    // from the caller; Funname receives the creation time as text in the pattern
                    // MMMM dd yyyy h:mm tt, month name first with a 12-hour clock.
                    Test test = new Test()
                    {
                        TestCode = TestID,

                        DEFVALUE = "0",
                        Testunit = "000",
                        TestParent = 0,
                        TestGrp = 0,
                        TestCont = -1,
                        TestLunit = 0,
                        TestCost = 0,
                        TestPrice = Price,
                        TestSize = "1 ml.serum",
                        TestTime = 0,
                        DefType = 1,
                        spPage = false,
                        TestBarcode = 1,
                        TestRepno = "0",
                        TestComment = "E",
                        TestFun = "",
                        Funname = DateTime.Now.ToString("MMMM dd yyyy h:mm tt"),
                        REPVIS = false,
                        SendBack = "",
                        rpt = 0,
                        sort = 0,
                        shsort = 0,
                        testeqi = 0,
                        isActive = true,
                        created_at = model.created_at,
                        created_by = model.created_by,
                        modify_at = model.modify_at,
                        modify_by = model.modify_by,
                        realtime = model.realtime,
                        TestCap = model.TestCap,
                        TestDep = model.TestDep,
                        TestMax = model.TestMax,
                        TestMin = model.TestMin,
                        TestName = model.TestName,
                        TestSmp = model.TestSmp,
                        TestType = model.TestType,
                        TestVac = model.TestVac,

                    };

                    // One price row per price list supplied by the caller; the list price itself
                    // goes in netvalue while testprice and the discount fields start at zero.
                    foreach (var item in model.Prices)
                    {
                        PricesDetails prDet = new PricesDetails()
                        {
                            docid = item.docid,
                            RealTime = model.realtime,
                            netvalue = item.netvalue,
                            testcode = TestID,
                            discrate = 0,
                            discvalue = 0,
                            testprice = 0,
                        };
                        db.prices_det.Add(prDet);
                    }



                    // Test, its prices and its default result configuration are all added to the
                    // same context, so the single SaveChanges below inserts them together or not
                    // at all.
                    db.Tests.Add(test);


                    //add default value for each test
                    PatientResultTestConfiguration patientResultTestConfiguration = new PatientResultTestConfiguration();
                    // The configuration row sets only the test code; its other columns keep
                    // whatever defaults the entity and the database supply.
                    patientResultTestConfiguration.TestCode = TestID;
                    db.PatientResultTestConfigurations.Add(patientResultTestConfiguration);

                }
                else
                {

                    // An unknown TestCode gives null here and the next line throws. Only TestCap,
                    // TestName, realtime, TestVac, TestDep and TestSmp are copied when editing, so
                    // model fields such as TestMax, TestMin and TestType are ignored on this path.
                    var test = db.Tests.Where(x => x.TestCode == model.TestCode).FirstOrDefault();
                    TestID = test.TestCode;
                    test.TestCap = model.TestCap;
                    test.TestName = model.TestName;
                    test.realtime = model.realtime;
                    test.TestVac = model.TestVac;
                    test.TestDep = model.TestDep;
                    test.TestSmp = model.TestSmp;

                    // Editing replaces every price row for the test rather than merging, so any
                    // price list missing from model.Prices loses its price for this test.
                    var TestPrices = db.prices_det.Where(s => s.testcode == model.TestCode).ToList();
                    // The removals and the re-added rows are staged together; if SaveChanges
                    // fails, neither the deletions nor the new rows reach the database.
                    db.prices_det.RemoveRange(TestPrices);
                    foreach (var item in model.Prices)
                    {
                        PricesDetails prDet = new PricesDetails()
                        {
                            docid = item.docid,
                            RealTime = model.realtime,
                            netvalue = item.netvalue,
                            testcode = TestID,
                            discrate = 0,
                            discvalue = 0,
                            testprice = 0

                        };
                        db.prices_det.Add(prDet);
                    }

                }

                // Bumping TestsVersion and flagging the JS file as stale tell clients their cached
                // test data is out of date; both rows must already exist or this throws before
                // saving.
                IXSAVIO.Model.Model.Version ver = db.Versions.Where(x => x.DataName == "TestsVersion").FirstOrDefault();
                // The version goes up by exactly one per successful save, new or edited alike: a
                // stored 41 becomes 42.
                ver.VersionNumber = ver.VersionNumber + 1;

                Setting setting = db.Settings.Where(x => x.SettingKey == "JsFileOnServerNeedUpdate").FirstOrDefault();
                setting.SettingValue = "true";
                try
                {
                    db.SaveChanges();
                    // Returns the same model object; for a new test, model.TestCode is still 0,
                    // because the generated TestID is never copied back onto it.
                    return model;

                }
                catch (DbUpdateException e)
                {
                    // The whole exception, inner ones included, is logged before it is reduced to
                    // a number, so the detail that the return value drops is still in the log.
                    IXSAVIOLogger.LogError("Error While Save Test With Exeption is :  " + e.ToString());
                    // Error 2627 and 2601 are SQL Server's unique-constraint and unique-index
                    // violations, mapped to 0; every other database failure maps to -1. EF Core puts
                    // the SqlException directly inside the DbUpdateException.
                    var sqlException = e.InnerException as Microsoft.Data.SqlClient.SqlException;
                    if (sqlException != null && (sqlException.Number == 2627 || sqlException.Number == 2601))
                    {
                        // On a duplicate the method returns 0 instead of the model, so callers
                        // must check the return type to tell success from failure.
                        return 0;

                    }
                    else
                    {
                        return -1;
                    }
                }
            }
        }

        /// <summary>
        /// Only an existing key can be changed: if no row has the key, setting is null and the
        /// assignment throws outside the try, so that case is not turned into -1.
        /// </summary>
        public object SaveUpdateSetting(string key, string value)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var setting = db.Settings.Where(w => w.SettingKey == key).FirstOrDefault();
                setting.SettingValue = value;
                try
                {
                    db.SaveChanges();
                    return 1;
                }
                catch (DbUpdateException e)
                {
                    // Same mapping as SaveTest: 0 for a duplicate key, -1 for any other update
                    // error, 1 for success.
                    var sqlException = e.InnerException as Microsoft.Data.SqlClient.SqlException;
                    if (sqlException != null && (sqlException.Number == 2627 || sqlException.Number == 2601))
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }

            }

        }

        /// <summary>
        /// Returns the stored string with no conversion; a missing key makes FirstOrDefault return
        /// null, and reading SettingValue then throws.
        /// </summary>
        public string GetSettingByKey(string key)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var setting = db.Settings.Where(s => s.SettingKey == key).FirstOrDefault().SettingValue;
                return setting;
            }
        }

        public object CalcTestData(int TestCode)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                // Counts how many request lines and price rows refer to the test, letting the
                // caller see how widely it is used before changing or merging it.
                int TestCount = db.REQDETs.Count(cc => cc.TESTCODE == TestCode);
                int TestPrices = db.prices_det.Count(rr => rr.testcode == TestCode);
                // The anonymous object's property names, TestCount and TestPrices, are taken from
                // the local variable names.
                return new { TestCount, TestPrices };

            }
        }

        /// <summary>
        /// name, addSubt and value go to KO_CreatePriceList unchanged; the method returns the
        /// matching prices row, or null if no row carries that name.
        /// </summary>
        public object CreateNewPriceList(string name, int addSubt, int value)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                // The procedure creates the list; it is then looked up by name, so with duplicate
                // names the first match is returned, which may not be the new one.
                db.KO_CreatePriceList(name, addSubt, value);
                db.SaveChanges();
                var result = db.prices.Where(x => x.docname == name).FirstOrDefault();
                return result;
            }

        }

        /// <summary>
        /// Returns 1 when the list and its price rows were deleted and 0 when no list has that
        /// docid; a failed save maps to 0 or -1 in the usual way, so 0 alone does not tell a
        /// missing list from a duplicate-key error.
        /// </summary>
        public object DeletePriceList(int docid)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {

                var PriceExist = db.prices.Where(d => d.docid == docid).FirstOrDefault();
                if (PriceExist != null)
                {
                    db.prices.Remove(PriceExist);
                    // Removing the list also removes its price rows in the same save so no
                    // prices_det rows are left for a vanished docid.
                    var PriceList = db.prices_det.Where(x => x.docid == docid).ToList();
                    db.prices_det.RemoveRange(PriceList);
                    try
                    {
                        db.SaveChanges();
                        return 1;
                    }
                    catch (DbUpdateException e)
                    {
                        var sqlException = e.InnerException as Microsoft.Data.SqlClient.SqlException;
                        if (sqlException != null && (sqlException.Number == 2627 || sqlException.Number == 2601))
                        {
                            return 0;
                        }
                        else
                        {
                            return -1;
                        }
                    }

                }
                return 0;
            }
        }

        /// <summary>
        /// Returns the KO_GetAllPriceLists rows as a list typed as object.
        /// </summary>
        public object LoadAllPriceLists()
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var PricesLists = db.KO_GetAllPriceLists().ToList();
                return PricesLists;
            }
        }

        /// <summary>
        /// Compares the incoming values with the stored ones and writes only what differs, through
        /// raw SQL commands; the EF context is used only for reading. For example, with a stored
        /// netvalue of 100 and RealTime 2, passing testPrice 100 and deelRealTime 3 runs the
        /// prices_det update because the real time differs.
        /// </summary>
        public object UpdateAllTestPrice(int docid, int testCode, int testPrice, int realTime , int deelRealTime)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                string updateQuery = "";
                var test = db.Tests.Where(test => test.TestCode == testCode).FirstOrDefault();
                if (test != null)
                {
                    // If this list has no price row for the test, none is created; only the
                    // test-level real time below can still change.
                    var pricesdet = db.prices_det.Where(pricedet => pricedet.docid == docid && pricedet.testcode == testCode).FirstOrDefault();
                    if (pricesdet != null)
                    {
                        // Only writes when the price or the per-list real time actually changed,
                        // avoiding a needless round trip.
                        if (testPrice != pricesdet.netvalue || deelRealTime != pricesdet.RealTime)
                        {
                            // Written as raw parameterised SQL on a separate connection, outside
                            // the EF context, so it commits immediately and independently of the
                            // tests update below.
                            updateQuery = "update prices_det set realtime = @realtime ,netvalue = @netvalue where docid = @docid and testcode = @testcode";
                            using (SqlConnection conn = new SqlConnection(conString))
                            {
                                conn.Open();
                                using (SqlCommand cmd = new SqlCommand(updateQuery, conn))
                                {
                                    cmd.Parameters.AddWithValue("@realtime", deelRealTime);
                                    // testPrice is an int here, so only whole amounts can be
                                    // stored through this method, while UpdateTestPrice takes a
                                    // decimal.
                                    cmd.Parameters.AddWithValue("@netvalue", testPrice);
                                    cmd.Parameters.AddWithValue("@docid", docid);
                                    cmd.Parameters.AddWithValue("@testcode", testCode);
                                    // The UPDATE runs when ExecuteReader is called; no rows are
                                    // read back.
                                    cmd.ExecuteReader();
                                }

                                conn.Close();
                            }
                        }
                    }
                    // The test-level real time is compared separately from the per-list one, so
                    // either can change without the other.
                    if (test.realtime != realTime)
                    {
                        updateQuery = "update tests set realtime = @realtime where testcode = @testcode";
                        using (SqlConnection conn = new SqlConnection(conString))
                        {
                            conn.Open();
                            using (SqlCommand cmd = new SqlCommand(updateQuery, conn))
                            {
                                cmd.Parameters.AddWithValue("@realtime", realTime);
                                cmd.Parameters.AddWithValue("@testcode", testCode);
                                cmd.ExecuteReader();
                            }

                            conn.Close();
                        }

                    }
                    // Returns 1 whenever the test exists, even if no price row was found for this
                    // list and nothing was written.
                    return 1;
                }

                return 0;

            }

        }

        /// <summary>
        /// Sets netvalue for one list and one test through raw SQL; the EF lookup only decides
        /// whether the row exists, and 1 is returned as soon as the command has run.
        /// </summary>
        public object UpdateTestPrice(int docid, int testcode, decimal testprice)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var exsitTest = db.prices_det.Where(pricedet => pricedet.docid == docid && pricedet.testcode == testcode).FirstOrDefault();
                string updateQuery = "";
                if (exsitTest != null)
                {
                    // Only updates an existing price row; a missing row returns 0 and is not
                    // created.
                    updateQuery = "update prices_det set netvalue = @netvalue where docid = @docid and testcode = @testcode";
                    using (SqlConnection conn = new SqlConnection(conString))
                    {
                        conn.Open();
                        using (SqlCommand cmd = new SqlCommand(updateQuery, conn))
                        {
                            cmd.Parameters.AddWithValue("@netvalue", testprice);
                            cmd.Parameters.AddWithValue("@docid", docid);
                            cmd.Parameters.AddWithValue("@testcode", testcode);
                            cmd.ExecuteReader();

                            return 1;

                        }
                    }
                }

                return 0;
            }
        }

        /// <summary>
        /// Returns every vacutainer row as a list typed as object.
        /// </summary>
        public object LoadAllVac()
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var vacutianers = db.vacutianers.ToList();
                return vacutianers;

            }

        }

        /// <summary>
        /// A vacID of 0 is replaced by the next id, while a non-zero vacID is inserted as given.
        /// Success returns the affected-row count; any exception from SaveChanges is caught and its
        /// full text returned instead, so the type of the result tells the outcome. With ids 1, 2
        /// and 5 present, a new vacutainer gets 6.
        /// </summary>
        public object AddNewVac(TestVacutainer model)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                if (model.vacID == 0)
                {
                    // The next free id is max + 1; an empty table yields 1.
                    int maxVac = db.vacutianers.Select(x => (int?)x.vacID).Max().GetValueOrDefault() + 1;
                    model.vacID = maxVac;
                }
                db.vacutianers.Add(model);

                try
                {
                    return db.SaveChanges();

                }
                catch (Exception e)
                {
                    return e.ToString();
                }
            }

        }

        /// <summary>
        /// An unknown id gives null, and Remove throws outside the try, so that case surfaces as an
        /// exception rather than as returned text.
        /// </summary>
        public object DeleteVac(int id)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var Vac = db.vacutianers.Where(s => s.vacID == id).FirstOrDefault();
                db.vacutianers.Remove(Vac);

                try
                {
                    return db.SaveChanges();
                }
                catch (Exception e)
                {
                    return e.ToString();
                }
            }
        }

        /// <summary>
        /// Returns every sample-type row as a list typed as object.
        /// </summary>
        public object LoadAllBloodSamples()
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var sampleTypes = db.samples.ToList();
                return sampleTypes;
            }
        }

        public object AddNewSample(TestSampleType model)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                // When sampleID is non-zero nothing is added, so SaveChanges saves no rows and
                // returns 0.
                if (model.sampleID == 0)
                {
                    // Checked first because Max on an empty table throws; an empty table starts
                    // ids at 1.
                    var existSample = db.samples.FirstOrDefault();
                    int maxSample;
                    if (existSample != null)
                    {
                        // With sampleIDs 3 and 7 present, the new sample gets 8.
                        maxSample = db.samples.Max(x => x.sampleID);
                        model.sampleID = maxSample + 1;
                    }
                    else
                    {
                        maxSample = 0;
                        model.sampleID = maxSample + 1;
                    }

                    db.samples.Add(model);
                }

                try
                {
                    return db.SaveChanges();
                }
                catch (Exception e)
                {
                    return e.ToString();
                }
            }
        }

        /// <summary>
        /// As with DeleteVac, an unknown id makes Remove throw before the try; only failures inside
        /// SaveChanges come back as text.
        /// </summary>
        public object DeleteSample(int id)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var Sample = db.samples.Where(s => s.sampleID == id).FirstOrDefault();
                db.samples.Remove(Sample);

                try
                {
                    return db.SaveChanges();

                }
                catch (Exception e)
                {
                    return e.ToString();
                }
            }
        }

        public object SaveTestDetpart(TestDepartment model)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                // Only new departments (code 0) are added; a non-zero code saves nothing.
                if (model.departCode == 0)
                {
                    db.departs.Add(model);
                }
                try
                {
                    return db.SaveChanges();
                }
                catch (Exception e)
                {

                    // Failures come back as the exception text instead of being thrown, as in the
                    // vacutainer and sample methods.
                    return e.ToString();
                }
            }

        }

        /// <summary>
        /// An unknown departCode gives null and Remove throws outside the try; a successful delete
        /// returns the affected-row count.
        /// </summary>
        public object DeleteTestDepart(int id)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var depart = db.departs.Where(s => s.departCode == id).FirstOrDefault();
                db.departs.Remove(depart);

                try
                {
                    return db.SaveChanges();
                }
                catch (Exception e)
                {
                    return e.ToString();
                }
            }
        }

        /// <summary>
        /// Returns every department row as a list typed as object.
        /// </summary>
        public object LoadAllTestDeparts()
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var departments = db.departs.ToList();
                return departments;
            }
        }

        /// <summary>
        /// The row is deleted outright: Remove marks the entity for deletion, so setting isActive
        /// beforehand changes nothing in what is saved. An unknown id throws on the null entity
        /// before the try; otherwise the result is 1, 0 or -1.
        /// </summary>
        public object DeleteQCFC(int id)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var QCFC = db.QuickCodeFCs.Where(x => x.QuickCodeConfigurationID == id).FirstOrDefault();
                QCFC.isActive = false;
                db.QuickCodeFCs.Remove(QCFC);

                try
                {
                    db.SaveChanges();
                    return 1;
                }
                catch (DbUpdateException e)
                {
                    var sqlException = e.InnerException as Microsoft.Data.SqlClient.SqlException;
                    if (sqlException != null && (sqlException.Number == 2627 || sqlException.Number == 2601))
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
            }

        }

        /// <summary>
        /// An id of 0 inserts the row; any other id updates it, and Update marks every property as
        /// modified, so each column is written from the model as given. Returns 1 on success and 0
        /// or -1 on a database update failure.
        /// </summary>
        public object SaveNewQuickCodeFC(QuickCodeFC model)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                if (model.QuickCodeConfigurationID == 0)
                {
                    db.QuickCodeFCs.Add(model);
                }
                else
                {
                    db.QuickCodeFCs.Update(model);
                }
                try
                {
                    db.SaveChanges();
                    return 1;
                }
                catch (DbUpdateException e)
                {
                    var sqlException = e.InnerException as Microsoft.Data.SqlClient.SqlException;
                    if (sqlException != null && (sqlException.Number == 2627 || sqlException.Number == 2601))
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
            }

        }

        /// <summary>
        /// Returns every quick-code row, whether active or not.
        /// </summary>
        public List<QuickCodeFC> GetAllQuickCodeFC()
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var result = db.QuickCodeFCs.ToList();
                return result;
            }
        }

        /// <summary>
        /// Reads every row of the Pranches set as Branch objects.
        /// </summary>
        public List<Branch> GetAllBranches()
        {

            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var Branches = db.Pranches.ToList();
                return Branches;
            }


        }

        /// <summary>
        /// Returns "success" only when exactly one row is saved; otherwise it returns the literal
        /// "faild", while DeleteBranch and UpdateBranch return "failed", so callers that compare
        /// strings have to allow for both.
        /// </summary>
        public string AddBranch(string PranchName, int PriceID)
        {


            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {

                // Branch ids are max + 1 (1 for an empty table). StartDaySerial comes from the id
                // formatted to three digits and parsed back, so for PID 7 it is 7 and for PID 1234
                // it is 1234.
                int PID = (db.Pranches.Count() > 0 ? db.Pranches.Max(c => c.PID) : 0) + 1;


                Branch pranch = new Branch
                {


                    PNAME = PranchName,
                    PID = PID,
                    main = false,
                    created_at = DateTime.Now,
                    priceID = PriceID,
                    BoxID = 0,
                    created_by = 1,
                    StartDaySerial = Convert.ToInt32(PID.ToString("000"))

                };

                pranch.PID = PID;
                pranch.priceID = PriceID;
                db.Pranches.Add(pranch);

                // Exactly one affected row means success; any other count reports failure.
                if (db.SaveChanges() == 1)
                {
                    return "success";
                }
                else
                {
                    return "faild";
                }

            }

        }

        /// <summary>
        /// Find looks up by primary key, checking entities the context already tracks before it
        /// queries; an unknown PID yields null and Remove throws.
        /// </summary>
        public string DeleteBranch(int PID)
        {



            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                Branch pranch = db.Pranches.Find(PID);
                db.Pranches.Remove(pranch);

                if (db.SaveChanges() == 1)
                {
                    return "success";
                }
                else
                {
                    return "failed";
                }
            }
        }

        /// <summary>
        /// Sets modify_at to local time; an unknown id throws on the null branch, and the result is
        /// "success" only if SaveChanges reports exactly one row.
        /// </summary>
        public object UpdateBranch(string PName, int id, int PriceID)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                Branch pranch = db.Pranches.Find(id);
                pranch.PNAME = PName;
                pranch.priceID = PriceID;
                pranch.modify_at = DateTime.Now;

                if (db.SaveChanges() == 1)
                {
                    return "success";
                }
                else
                {
                    return "failed";
                }
            }
        }

        /// <summary>
        /// Returns every membership row.
        /// </summary>
        public List<Membership> LoadAllMemberShips()
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var Memberships = db.memberships.ToList();
                return Memberships;
            }

        }

        /// <summary>
        /// Returns "success" when one row is inserted and "faild" otherwise.
        /// </summary>
        public string AddMembership(Membership model)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {

                // Mebid is an identity column: the database gives the new membership's id.
                db.memberships.Add(model);
                if (db.SaveChanges() == 1)
                {
                    return "success";
                }
                else
                {
                    return "faild";
                }
            }
        }

        /// <summary>
        /// An unknown mebid makes Find return null and Remove throw; otherwise the result is
        /// "success" for one deleted row.
        /// </summary>
        public string DeleteMembership(int mebid)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                Membership membership = db.memberships.Find(mebid);
                db.memberships.Remove(membership);

                if (db.SaveChanges() == 1)
                {
                    return "success";
                }
                else
                {
                    return "failed";
                }
            }
        }

        /// <summary>
        /// Only Mebname is copied from model. If the new name equals the stored one, EF Core sees
        /// no change and SaveChanges returns 0, which this method reports as "failed".
        /// </summary>
        public object UpdateMembership(Membership model)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                Membership membership = db.memberships.Find(model.Mebid);
                membership.Mebname = model.Mebname;

                if (db.SaveChanges() == 1)
                {
                    return "success";
                }
                else
                {
                    return "failed";
                }
            }
        }

        /// <summary>
        /// Returns the KO_GetAllMarqueeDetails rows as a list.
        /// </summary>
        public List<KO_GetAllMarqueeDetails_Result> GetAllMarqueeDetails()
        {

            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var allMarqueeDetails = db.KO_GetAllMarqueeDetails().ToList();
                return allMarqueeDetails;
            }


        }

        /// <summary>
        /// Only active marquees are listed, so ones soft-deleted by DeleteMarquee drop out of this
        /// result.
        /// </summary>
        public List<Marquee> GetAllMarquees()
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var Marquees = db.Marquees.Where(m => m.isActive == true).ToList();
                return Marquees;
            }
        }

        /// <summary>
        /// Filters on both the marquee id and isActive, so details soft-deleted by
        /// DeleteMarqueDetails are left out.
        /// </summary>
        public List<MarqueeDetail> GetMarqueeDetails(int marqueeid)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var marqueeDetails = db.MarqueeDetails.Where(md => md.MarqueeId == marqueeid && md.isActive == true).ToList();
                return marqueeDetails;
            }
        }

        /// <summary>
        /// Soft delete: isActive becomes false and the row stays. Update marks every column
        /// modified, so the whole row is rewritten. An unknown id throws on the null entity before
        /// the try.
        /// </summary>
        public object DeleteMarqueDetails(int marqueedetailsid)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                MarqueeDetail marqueeDetail = db.MarqueeDetails.Where(x => x.MarqueeDetailsID == marqueedetailsid).FirstOrDefault();
                marqueeDetail.isActive = false;
                db.MarqueeDetails.Update(marqueeDetail);

                try
                {
                    db.SaveChanges();
                    return 1;
                }
                catch (DbUpdateException e)
                {
                    var sqlException = e.InnerException as Microsoft.Data.SqlClient.SqlException;
                    if (sqlException != null && (sqlException.Number == 2627 || sqlException.Number == 2601))
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
            }

        }

        /// <summary>
        /// Returns 1 on success and 0 or -1 on a database update failure, the same codes as the
        /// other marquee methods.
        /// </summary>
        public object AddNewMarqueeDetails(MarqueeDetail model)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                // A MarqueeId of 0 is treated as a new detail row; otherwise the row is updated as
                // given.
                if (model.MarqueeId == 0)
                {
                    db.MarqueeDetails.Add(model);
                }
                else
                {
                    db.MarqueeDetails.Update(model);
                }

                try
                {
                    db.SaveChanges();
                    return 1;
                }
                catch (DbUpdateException e)
                {
                    var sqlException = e.InnerException as Microsoft.Data.SqlClient.SqlException;
                    if (sqlException != null && (sqlException.Number == 2627 || sqlException.Number == 2601))
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }

            }


        }

        /// <summary>
        /// Only the marquee row is deactivated; its detail rows keep their own isActive values,
        /// although GetAllMarquees stops listing the parent.
        /// </summary>
        public object DeleteMarquee(int marqueeid)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                Marquee marquee = db.Marquees.Where(x => x.MarqueeId == marqueeid).FirstOrDefault();
                marquee.isActive = false;
                db.Marquees.Update(marquee);

                try
                {
                    db.SaveChanges();
                    return 1;
                }
                catch (DbUpdateException e)
                {
                    var sqlException = e.InnerException as Microsoft.Data.SqlClient.SqlException;
                    if (sqlException != null && (sqlException.Number == 2627 || sqlException.Number == 2601))
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
            }

        }

        /// <summary>
        /// Returns 1 on success, 0 for a duplicate-key failure and -1 for any other update failure.
        /// </summary>
        public object AddNewMarquee(Marquee model)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {


                // Update on an entity with an unset key is inserted by EF Core and one with a key
                // is updated, so this single call serves both add and edit.
                db.Marquees.Update(model);

                try
                {
                    db.SaveChanges();
                    return 1;
                }
                catch (DbUpdateException e)
                {
                    var sqlException = e.InnerException as Microsoft.Data.SqlClient.SqlException;
                    if (sqlException != null && (sqlException.Number == 2627 || sqlException.Number == 2601))
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
            }

        }

        /// <summary>
        /// Returns every setting row, the JS flag and path among them.
        /// </summary>
        public List<Setting> GetAllSettings()
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                List<Setting> settings = db.Settings.ToList();
                return settings;
            }
        }

        public Dictionary<string, string> GetJsSettings()
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                // The keys are FilePath and NeedUpdate, and the values are the stored strings;
                // NeedUpdate holds "true" or "false" whenever it was written by the methods here.
                Dictionary<string, string> js = new Dictionary<string, string>();

                // If either JS setting row is missing, the null dereference is caught, logged, and
                // an empty dictionary is returned rather than a partial one.
                try
                {
                    js.Add("FilePath", db.Settings.Where(x => x.SettingKey == "JsFilePathOnServer").FirstOrDefault().SettingValue);
                    js.Add("NeedUpdate", db.Settings.Where(x => x.SettingKey == "JsFileOnServerNeedUpdate").FirstOrDefault().SettingValue);
                    return js;
                }
                catch (Exception e)
                {
                    IXSAVIOLogger.LogError(e.ToString());
                    return new Dictionary<string, string>();
                }
            }
        }

        /// <summary>
        /// Same effect as UpdateJsFile(true); throws if the setting row is missing.
        /// </summary>
        public void SetJsFileNeedUpdate()
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                db.Settings.Where(x => x.SettingKey == "JsFileOnServerNeedUpdate").FirstOrDefault().SettingValue = "true";
                db.SaveChanges();

            }
        }

        /// <summary>
        /// Sets the flag back to "false", the value GetJsSettings then reports as NeedUpdate;
        /// throws if the row is missing.
        /// </summary>
        public void SetJsFileUpdatedSuccessfully()
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                db.Settings.Where(x => x.SettingKey == "JsFileOnServerNeedUpdate").FirstOrDefault().SettingValue = "false";
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly can call it. It filters on active and admin
        /// only, so it also includes the all-flags developer entry that GetAllAdminReciverEmails
        /// leaves out.
        /// </summary>
        internal List<ReciverEmail> GetAdminEmails()
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                return db.ReciverEmails.Where(RE => RE.isActive == true && RE.isAdmin == true).ToList();
            }
        }

        /// <summary>
        /// Returns the affected-row count, 1 when the mail is queued.
        /// </summary>
        public int AddEmailToDevloper(string EmailMessage)
        {
            try
            {
                using (MELMEBEXContext db = new MELMEBEXContext(conString))
                {
                    // The developer address is the first active receiver with every role flag set;
                    // if none exists DevEmail is null and the exception propagates to the caller.
                    var DevEmail = db.ReciverEmails.FirstOrDefault
                        (RE => RE.isActive == true
                        && RE.isAdmin == true
                        && RE.isCustomer == true
                        && RE.isDoctor == true
                        && RE.isUser == true);
                    // The message is only queued with isSended false; the sender loop reading
                    // GetAllPushEmails delivers it.
                    PushEmails pushEmails = new PushEmails
                    {
                        EmailTo = DevEmail.ReviverEmail,
                        EmailMessage = EmailMessage,
                        EmailSubject = "EKOLABSYSTEM: Error Message ",
                        EmailFrom = "ToDeveloper",
                        isSended = false
                    };
                    db.PushEmails.Add(pushEmails);
                    return db.SaveChanges();
                }
            }
            catch (Exception)
            {
                // throw; rethrows the same exception with its stack trace intact, so the caller
                // sees it exactly as if there were no try block.
                throw;
            }
        }
        /// <summary>
        /// Pending means isSended is false; a mail stays in this list until UpdateEmailsAsSended
        /// flips its flag, so a sender that stops before that call will pick the mail up again.
        /// </summary>
        public List<PushEmails> GetAllPushEmails()
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                return db.PushEmails.Where(x => x.isSended == false).ToList();
            }
        }

        public void UpdateEmailsAsSended(int EmailID)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var email = db.PushEmails.FirstOrDefault(PE => PE.EmailID == EmailID);
                // Throws if the id is not found; marking sent is what removes the mail from the
                // pending queue.
                email.isSended = true;
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Returns every receiver, active or not, whatever its role flags.
        /// </summary>
        public List<ReciverEmail> GetAllReciverEmails()
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                return db.ReciverEmails.ToList();
            }
        }

        public List<string> GetAllAdminReciverEmails()
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                // Admin recipients here are active admin-and-doctor entries that are neither
                // customers nor users, so the all-flags developer address is excluded.
                return db.ReciverEmails.Where(x => x.isAdmin == true && x.isDoctor == true && x.isActive == true && x.isCustomer == false && x.isUser == false).Select(s => s.ReviverEmail).ToList();
            }
        }

        /// <summary>
        /// Returns the affected-row count, 2 when both the receiver and its welcome mail are
        /// inserted.
        /// </summary>
        public int AddNewReciverEmail(ReciverEmail reciverEmail)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {

                // A welcome mail is queued together with the new receiver, and both are inserted
                // by the same SaveChanges.
                PushEmails pushEmails = new PushEmails
                {
                    EmailFrom = "Welcome To Our System",
                    EmailMessage = "Welcome To Our System you will recive Message ",
                    EmailSubject = "Welcome To Our System",
                    EmailTo = reciverEmail.ReviverEmail,
                    isSended = false
                };
                db.PushEmails.Add(pushEmails);
                db.ReciverEmails.Add(reciverEmail);
                return db.SaveChanges();
            }
        }

        /// <summary>
        /// Returns the affected-row count on success.
        /// </summary>
        public int UpdateReciverEmail(ReciverEmail reciverEmail)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var ReciverEmail = db.ReciverEmails.FirstOrDefault(x => x.ReciverEmailID == reciverEmail.ReciverEmailID);
                if (ReciverEmail != null)
                {
                    // Copies every scalar property from the incoming object onto the tracked row,
                    // so fields left unset by the caller overwrite stored values.
                    db.Entry(ReciverEmail).CurrentValues.SetValues(reciverEmail);
                    return db.SaveChanges();

                }
                // -1 means no receiver with that id, distinct from the affected-row count on
                // success.
                return -1;

            }
        }

        /// <summary>
        /// Deletes the receiver row itself; mails already queued for that address stay in
        /// PushEmails because nothing here touches them. Returns -1 when no receiver has that id.
        /// </summary>
        public int DeleteReciverEmail(int ReciverEmailID)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                var ReciverEmail = db.ReciverEmails.FirstOrDefault(x => x.ReciverEmailID == ReciverEmailID);
                if (ReciverEmail != null)
                {
                    db.ReciverEmails.Remove(ReciverEmail);
                    return db.SaveChanges();

                }
                return -1;
            }
        }

        /// <summary>
        /// Returns every drawer row.
        /// </summary>
        public List<Drawer> GetDrawers()
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                return db.Drawers.ToList();
            }
        }

        /// <summary>
        /// Returns the Result of KO_GetLastBackUps directly as the list.
        /// </summary>
        public List<KO_GetLastBackUps_Result> GetLastBackUps()
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                return db.KO_GetLastBackUps().Result;
            }

        }

        /// <summary>
        /// FUllFileName is passed unchanged to KO_DeleteBackUpFile; this method does not touch any
        /// file itself.
        /// </summary>
        public List<KO_DeleteBackUpFile_Result> DeleteBackUpFile(string FUllFileName)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                return db.KO_DeleteBackUpFile(FUllFileName).Result;
            }
        }
    }
}
