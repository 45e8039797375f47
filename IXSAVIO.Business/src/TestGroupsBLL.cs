/*
 * Maintains test groups and the tests assigned to them. Groups are soft-deleted through isDeleted,
 * while group-test links are removed from the table. AddTestsInTestGroup replaces a group's whole
 * test list in one save. The write methods return boxed integers: AddTestGroup returns the
 * SaveChanges count, and the others return 1 when work was done and 0 when nothing was done.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Linq;

namespace IXSAVIO.Business
{
    public class TestGroupsBLL : IXSAVIOBaseBLL
    {
        public TestGroupsBLL(string LabID) : base(LabID)
        {
        }
        public List<IXSAVIO.Model.Model.KO_GetAllTestGroups_Result> GetAllGroups()
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {

                var testGroups = DB.KO_GetAllTestGroups().ToList();
                return testGroups;
            }
        }
        public List<KO_GetAllTestGroupTestsByTestGroupID_Result> GetAllTestGroupTestsByTestGroupID(int TestGroupID)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                return DB.KO_GetAllTestGroupTestsByTestGroupID(TestGroupID).ToList();
            }
        }

        /// <summary>
        /// Returns the boxed SaveChanges count for the insert.
        /// </summary>
        public object AddTestGroup(TestGroup model)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                DB.TestGroups.Add(model);
                return DB.SaveChanges();
            }

        }

        /// <summary>
        /// Soft-deletes by leaving the row in place with isDeleted set to true. Returns 1 for any
        /// existing group, even one already flagged.
        /// </summary>
        public object DeleteTestGroupByTestGroupID(int testGroupId)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                var TestGroupToEdit = DB.TestGroups.FirstOrDefault(x => x.TestGroupID == testGroupId);

                if (TestGroupToEdit != null)
                {
                    TestGroupToEdit.isDeleted = true;

                    DB.SaveChanges();

                    return 1;
                }
                else
                {
                    return 0;
                }

            }
        }
        /// <summary>
        /// Replaces the group's tests: every existing link is removed and one link per code is
        /// added, all in a single SaveChanges. For codes {5, 7} on a group holding {7, 9}, the
        /// group ends with {5, 7}. An empty list clears the group, while a null list returns 0 and
        /// leaves the group unchanged.
        /// </summary>
        public object AddTestsInTestGroup(List<int> testsCodes, int testGroupId)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                if (testsCodes != null)
                {


                    List<TestGroupTest> testGroupsToDelete = DB.TestGroupTests.Where(x => x.TestGroupID == testGroupId).ToList();
                    DB.TestGroupTests.RemoveRange(testGroupsToDelete);

                    List<TestGroupTest> testGroups = new List<TestGroupTest>();
                    for (int i = 0; i < testsCodes.Count; i++)
                    {
                        testGroups.Add(new TestGroupTest() { TestGroupID = testGroupId, TestCode = testsCodes[i] });
                    }

                    DB.TestGroupTests.AddRange(testGroups);
                    DB.SaveChanges();




                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        public object DeleteTestFromTestGroup(int testCode, int testGroupID)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                // Removes the link matching both the test code and the group, and returns 0 when
                // no such link exists.
                var testGroup = DB.TestGroupTests.FirstOrDefault(x => x.TestGroupID == testGroupID && x.TestCode == testCode);

                if (testGroup != null)
                {
                    DB.TestGroupTests.Remove(testGroup);
                    DB.SaveChanges();

                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

    }
}
