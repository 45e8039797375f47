/*
 * Turns a patient file code into a full path on a file store and opens that file with the
 * operating system's default handler on the machine running this code. The code's leading letters
 * pick a QuickCodeFC row by CodePrefix. That row's Config1 template is then filled with year,
 * year-month and name parts taken from the dash-separated rest. The rows are read once into a
 * static list shared by every instance. An empty code, missing configuration, failed date-limit
 * check, missing file or path outside the root comes back as an error-code string, and "." means a
 * file was started.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using IXSAVIO.Util.Utils;
using System.Diagnostics;
using System.Threading.Tasks;

namespace IXSAVIO.Business.Helper
{
    public class OpenCustomerFile : IOpenCustomerFile
    {
        /// <summary>
        /// These hold the parts parsed by the last GeneratFilePath call. They are overwritten per
        /// call, and not every branch sets all three.
        /// </summary>
        private string codeyear = "";
        private string codemonth = "";
        private string codeserial = "";

        private readonly MELMEBEXContext DB;

        private readonly MELMEBEXContext ixsavioDB;

        /// <summary>
        /// Static, so the first instance to find it null loads it, and later instances and scopes
        /// reuse that list.
        /// </summary>
        public static List<QuickCodeFC> ConfigList { get; set; }
        public OpenCustomerFile(MELMEBEXContext db, MELMEBEXContext ixsavioDB)
        {
            DB = db;
            this.ixsavioDB = ixsavioDB;
            if (ConfigList == null)
                ConfigList = DB.QuickCodeFCs.ToList();
        }
        /// <summary>
        /// An empty or null code returns the not-found code without reading the configuration.
        /// Otherwise any error string from GetFilePath is handed to openFile as if it were a path.
        /// </summary>
        public string openFileByCode(string PatientCode)
        {
            if (string.IsNullOrEmpty(PatientCode))
            {
                return "FILNOTEXSISTERRORXC0801";
            }
            else
                return openFile(GetFilePath(PatientCode));
        }
        /// <summary>
        /// UseShellExecute makes the OS open the file with its associated program. Disposing the
        /// Process afterwards releases the handle without stopping that program.
        /// </summary>
        public string openFile(string FullFilePath)
        {
            if (File.Exists(FullFilePath))
            {
                using (Process myProcess = new Process())
                {
                    myProcess.StartInfo.UseShellExecute = true;
                    myProcess.StartInfo.CreateNoWindow = true;
                    myProcess.StartInfo.FileName = FullFilePath;
                    myProcess.Start();
                    return ".";
                }
            }
            else
            {
                return "FILNOTEXSISTERRORXC0801";
            }
        }
        /// <summary>
        /// Requires di to exist and getpaths to be a file before starting filesource. Any exception
        /// is returned as a "The process failed:" message.
        /// </summary>
        private string openFile(DirectoryInfo di, string getpaths, string filesource)
        {
            try
            {
                if (di.Exists)
                {
                    if (File.Exists(getpaths))
                    {
                        using (Process myProcess = new Process())
                        {
                            myProcess.StartInfo.UseShellExecute = true;
                            myProcess.StartInfo.CreateNoWindow = true;
                            myProcess.StartInfo.FileName = filesource;
                            myProcess.Start();
                            return ".";
                        }
                    }
                    else
                    {
                        return "هذا الملف غير موجود ";
                    }
                }
                else
                {
                    return "هذا الملف غير موجود ";
                }
            }
            catch (Exception e)
            {
                return "The process failed:" + e.Message;
            }
        }

        /// <summary>
        /// The prefix is the run of leading non-digit characters, lowercased. "AB24-5-12" looks up
        /// CodePrefix "ab", while "24-5-12" uses the row whose ConfigurationType is "Default". The
        /// DateLimit check runs only after a row is found.
        /// </summary>
        public string GetFilePath(string fileName)
        {
            if (ConfigList == null)
                ConfigList = DB.QuickCodeFCs.ToList();
            QuickCodeFC fileConfig;
            if (CharCount(fileName) == 0)
                fileConfig = ConfigList.Where(itm => itm.ConfigurationType == "Default").FirstOrDefault();
            else
            {
                var filePrefix = fileName.Substring(0, CharCount(fileName)).ToLower();
                fileConfig = ConfigList.Where(itm => itm.CodePrefix == filePrefix).FirstOrDefault();
            }


            if (fileConfig == null)
                return "FileConfigNullERORRXC800";
            if (!DateLimit.isCorrect())
                return "DLISNOTCORRECTERRORXC9800"; ;
            return GeneratFilePath(fileConfig, fileName);
        }

        public string GeneratFilePath(QuickCodeFC fileConfig, string fileName)
        {
            // The local root is used when that folder exists on this machine, and the network
            // share otherwise.
            var Path = @"D:\MARDAFILES\";
            bool exists = System.IO.Directory.Exists(Path);
            var network = "";
            if (exists)
                network = @"D:\MARDAFILES";
            else
                network = @"\\fileserver.example\d\MARDAFILES";

            string YY, YM;

            var fileNameWithoutPrifex = fileConfig.CodePrefix == null ? fileName : fileName.Substring(fileConfig.CodePrefix.Length);

            // "2-5-123" and "5-123" both give YM "2-5", YY "2002" and name "5-123". "24-5-123"
            // gives YM "24-5" and YY "2024", and a one-digit year "7" gives "2007". A code without
            // dashes leaves YY and YM empty.
            if (fileName.Split('-').Length == 1)
            {
                YM = "";
                YY = "";
            }

            else if (fileNameWithoutPrifex.Split('-')[0] == "2" && fileNameWithoutPrifex.Split('-').Length == 3)
            {
                codemonth = fileNameWithoutPrifex.Split('-')[1];
                YM = "2" + "-" + codemonth;
                YY = "2002";
                codeserial = fileNameWithoutPrifex.Split('-')[2];
                fileNameWithoutPrifex = codemonth + "-" + codeserial;
            }
            else if (fileName.Split('-').Length == 2)
            {
                codemonth = fileNameWithoutPrifex.Split('-')[0];
                YM = "2" + "-" + codemonth;
                YY = "2002";
                codeserial = fileNameWithoutPrifex.Split('-')[1];
                fileNameWithoutPrifex = codemonth + "-" + codeserial;
            }
            else
            {
                codeyear = fileNameWithoutPrifex.Split('-')[0];
                codemonth = fileNameWithoutPrifex.Split('-')[1];
                YM = codeyear + "-" + codemonth;
                YY = (codeyear.Length == 2 ? "20" : "200") + codeyear;
                codeserial = fileNameWithoutPrifex.Split('-')[2];
            }

            // The tokens are replaced in the order YYYY, Y-M, YYMMCCC. The result is appended to
            // the root with no separator added, so Config1 supplies its own leading backslash.
            var path2 = fileConfig.Config1.Replace("YYYY", YY).Replace("Y-M", YM).Replace("YYMMCCC", fileNameWithoutPrifex);
            var fullFilePath = network + path2;
            if (!OpenCode.IsUnderBase(network, fullFilePath))
                return "FILNOTEXSISTERRORXC0801";
            return fullFilePath;
        }

        /// <summary>
        /// Returns null when no row's CodePrefix matches. Unlike GetFilePath, it has no Default
        /// fallback and does not load ConfigList itself.
        /// </summary>
        public string detectCode(string filename)
        {
            string firstChar = filename.Substring(0, CharCount(filename));
            var fileConfig = ConfigList.Where(itm => itm.CodePrefix == firstChar.ToLower()).FirstOrDefault();
            return fileConfig?.ConfigurationType;
        }


        /// <summary>
        /// "ab12" gives 2, "12" gives 0, and a code with no digit gives its full length.
        /// </summary>
        public int CharCount(string filename)
        {
            int counter = 0;
            for (int i = 0; i < filename.ToCharArray().Length; i++)
            {
                if (IsNotDigit(filename.ToCharArray()[i]))
                {
                    counter++;
                }
                else
                {
                    break;
                }
            }
            return counter;
        }
        /// <summary>
        /// Only ASCII '0' to '9' count as digits.
        /// </summary>
        public bool IsNotDigit(char c)
        {
            return c < '0' || c > '9';
        }

        /// <summary>
        /// Runs GetFileCodeForCollection on the second context, not on DB.
        /// </summary>
        public async Task<List<GetFileCodeForCollection_Result>> getFileCollectionCodes(OpenCollectionFiles model)
        {
            var files = await ixsavioDB.GetFileCodeForCollection(model);
            return files;
        }
    }
}
