/*
 * Maps a patient code to a file path under a fixed base folder and opens that file with the
 * operating system's default handler. The code's leading non-digit characters, counted by
 * CharCount, pick a QuickCodeFC entry from ConfigList. GeneratFilePath then splits the rest on '-'
 * to fill placeholders in that entry's Config1 template. Failures come back as error-code strings
 * in place of a path. The year, month and serial parts are stored in instance fields that each
 * call overwrites.
 */
using IXSAVIO.Business;
using IXSAVIO.Model.Model;
using IXSAVIO.Util.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace IXSAVIO.Business.Helper
{
    public class OpenCode : IXSAVIOBaseBLL
    {
        /// <summary>
        /// Written by GeneratFilePath; the two-part and 2-prefixed forms leave codeyear at its
        /// previous value.
        /// </summary>
        private string codeyear;
        private string codemonth;
        private string codeserial;

        public List<QuickCodeFC> ConfigList { get; set; }
        string _LabID = "";
        public OpenCode(string LabID) : base(LabID)
        {
            _LabID = LabID;
            // Loads this lab's prefix configurations; GetFilePath reloads them if ConfigList is
            // later set to null.
            if (ConfigList == null) ConfigList = new SettingsBLL(LabID).GetAllQuickCodeFC();
        }

        public string openFileByCode(string PatientCode)
        {
            string path = GetFilePath(PatientCode);
            return openFile(path);
        }

        public string openFile(string FullFilePath)
        {
   
            // Shell execution lets the program registered for the file type open it. The method
            // returns "." on success. Disposing the Process releases only the handle; the launched
            // program keeps running.
            if (File.Exists(FullFilePath))
            {
                using (Process prc = new Process())
                {
                    prc.StartInfo.UseShellExecute = true;
                    prc.StartInfo.CreateNoWindow = true;
                    prc.StartInfo.FileName = FullFilePath;
                    prc.Start();
                    return ".";
                }
            }
            else
            {
                return "FILNOTEXSISTERRORXC0801";
            }
        }
        private string openFile(DirectoryInfo di, string getpaths, string filesource)
        {
            try
            {

                // Checks that di and getpaths exist but launches filesource. Any exception becomes
                // a "The process failed:" message.
                if (di.Exists)
                {
                    if (File.Exists(getpaths))
                    {
                        using (Process prc = new Process())
                        {
                            prc.StartInfo.UseShellExecute = true;
                            prc.StartInfo.CreateNoWindow = true;
                            prc.StartInfo.FileName = filesource;
                            prc.Start();
                            return ".";
                        }
                    }
                    return "هذا الملف غير موجود " ;
                }
                return "هذا الملف غير موجود ";
            }
            catch (Exception ex)
            {
                return "The process failed:" + ex.Message;
            }

        }
        public string GetFilePath(string fileName)
        {
            if (ConfigList == null) ConfigList = new SettingsBLL(_LabID).GetAllQuickCodeFC();
            QuickCodeFC FileConfig;
            // A code with no leading letters, such as "23-5-100", uses the Default entry.
            // Otherwise the lowercased letters must equal a CodePrefix exactly.
            if (CharCount(fileName) == 0)
                FileConfig = ConfigList.Where((itm) => itm.ConfigurationType == "Default").FirstOrDefault();
            else
            {
                string filePrefix = fileName.Substring(0, CharCount(fileName)).ToLower();
                FileConfig = ConfigList.Where((itm) => itm.CodePrefix == filePrefix).FirstOrDefault();
            }

            if (FileConfig == null) return "FileConfigNullERORRXC800";
            if (!DateLimit.isCorrect()) return "DLISNOTCORRECTERRORXC9800";
            string _filename = GeneratFilePath(FileConfig, fileName);
            return _filename;
        }
        public string GeneratFilePath(QuickCodeFC fileConfig, string fileName)
        {
            // Uses the local base folder when it exists, otherwise the network share. basepath has
            // no trailing separator, so Config1 must supply it.
            string fbase = @"D:\MARDAFILES\";
            bool IsExists = System.IO.Directory.Exists(fbase);
            string basepath = "";
            if (IsExists)
                basepath = @"D:\MARDAFILES";
            else
                basepath = @"\\Master-pc\d\MARDAFILES";


            string _fileMonthYearStamp;
            string _filedate;
            string _filesn;
            //pro code as default
            string _filenameStamp = fileConfig.CodePrefix == null ? fileName : fileName.Substring(fileConfig.CodePrefix.Length);
            // The prefix is cut off by the matched CodePrefix's length; a null prefix keeps the
            // whole code. A code without '-' leaves the year and month stamps empty.
            if (fileName.Split('-').Length == 1)
            {
                _fileMonthYearStamp = "";
                _filedate = "";
            }
            //2-402 2-1000
            else if (_filenameStamp.Split('-')[0] == "2" && _filenameStamp.Split('-').Length == 3)
            {
                // For stamp "2-5-100": month "5", serial "100", year folder "2002", stamp "2-5",
                // name part "5-100".
                codemonth = _filenameStamp.Split('-')[1];
                _fileMonthYearStamp = "2-" + codemonth;
                _filedate = "2002";
                codeserial = _filenameStamp.Split('-')[2];
                _filenameStamp = codemonth + "-" + codeserial;
            }
            //if there is no year .. should be else is the current year
            else if (fileName.Split('-').Length == 2)
            {
                // Two parts such as "5-100" follow the same rule: year folder "2002", stamp "2-5",
                // name "5-100".
                codemonth = _filenameStamp.Split('-')[0];
                _fileMonthYearStamp = "2-" + codemonth;
                _filedate = "2002";
                codeserial = _filenameStamp.Split('-')[1];
                _filenameStamp = codemonth + "-" + codeserial;
            }
            else
            {
                // "23-5-100" gives year folder "2023" and stamp "23-5", and the name part stays
                // whole. A one-digit year "3" gives "2003".
                codeyear = _filenameStamp.Split('-')[0];
                codemonth = _filenameStamp.Split('-')[1];
                _fileMonthYearStamp = codeyear + "-" + codemonth;
                _filedate = (codeyear.Length == 2 ? "20" : "200") + codeyear;
                codeserial = _filenameStamp.Split('-')[2];
            }


            string renewfilePath = fileConfig.Config1.Replace("YYYY", _filedate).Replace("Y-M", _fileMonthYearStamp).Replace("YYMMCCC", _filenameStamp);

            string newfilePath = basepath + renewfilePath;

            // Rejects any result that resolves outside the base folder, for example through "..",
            // with the missing-file code.
            if (!IsUnderBase(basepath, newfilePath)) return "FILNOTEXSISTERRORXC0801";

            return newfilePath;
        }
        internal static bool IsUnderBase(string basepath, string filePath)
        {
            // The appended separator stops a sibling folder whose name merely starts with the base
            // name from passing. GetFullPath resolves ".." before the case-insensitive comparison.
            string root = Path.GetFullPath(basepath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(filePath);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        public string detectCode(string filename)
        {

            string firstChar = filename.Substring(0, CharCount(filename));
            QuickCodeFC FileConfig = ConfigList.Where((itm) => itm.CodePrefix == firstChar.ToLower()).FirstOrDefault();

            // Null when no CodePrefix matches the lowercased leading letters.
            return FileConfig?.ConfigurationType;

        }
        /// <summary>
        /// Counts characters before the first digit 0-9. For example, "ab23-5" gives 2, and "-5"
        /// gives 1 because '-' is not a digit. A string with no digits gives its full length.
        /// </summary>
        public int CharCount(string filename)
        {
            int max = 0;
            for (int ii = 0; ii < filename.ToCharArray().Length; ii++)
            {
                if (IsNotDigit(filename.ToCharArray()[ii]))
                {
                    max++;
                }
                else
                {
                    break;
                }
            }
            return max;
        }

        public bool IsNotDigit(char c)
        {
            return (c < '0' || c > '9');
        }
    }
}
