/*
 * Extends the daily-visit row with string versions of its flags and a parsed tree of tests. The
 * ...Str properties sit beside the inherited nullable bools and are not derived from them here.
 * The new Tests list hides the inherited Tests string, so a reference typed as the base class
 * still sees the raw text.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KHA_DailyVisitsWithTextBool_Result:KHA_DailyVisits_Result
    {
        public string Serial { get; set; } 

        public string CheckSugarStr { get; set; }
        public string CheckThyroidStr { get; set; }
        public string CheckProthStr { get; set; }
        public string CustomerCardStr { get; set; }
        public string ReviewedStr { get; set; }
        public string DeliverdStr { get; set; }
        public string PrintedStr { get; set; }
        public string IsUrgentStr { get; set; }
        public string IsAsafraStr { get; set; }
        public string IsCultureStr { get; set; }
        public string FollowUpResultStr { get; set; }
        public string TestsStr { get; set; }
        public string ShowTestsStr { get; set; }
        public string ShowTestsCountStr { get; set; }
        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public new List<TestForVisit> Tests { get; set; } = new List<TestForVisit>();

    }



    /// <summary>
    /// Recursive test node read through System.Text.Json; Children starts empty, so leaf nodes need
    /// no null check.
    /// </summary>
    public class TestForVisit
    {

        [JsonPropertyName("TestCode")]
        public int TestCode { get; set; }
        [JsonPropertyName("TestCap")]
        public string TestCap { get; set; }
        [JsonPropertyName("IsCulture")]
        public int IsCulture { get; set; }
        [JsonPropertyName("IsLabToLab")]
        public int IsLabToLab { get; set; }
        [JsonPropertyName("Children")]
        public List<TestForVisit> Children { get; set; } = new List<TestForVisit>();

    }
}
