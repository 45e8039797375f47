/*
 * Home window shown after login, which also hosts a background card-printing loop. The constructor
 * loads configuration and reads two path files, the card text file and the batch script, from the
 * working directory. When a path file is missing it creates the file empty and opens it in
 * Notepad. Window_Loaded copies IsPrinterDevice into a static flag and shows the print button.
 * Clicking that button starts a timer whose thread-pool callback fetches queued cards, writes each
 * one to the text file, runs the script, and marks the card printed. The static fields are shared
 * between the UI thread and that timer thread.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using IXSAVIO.Desktop.Models;
using IXSAVIO.Desktop.Delegates;
using IXSAVIO.Desktop.WPF_Forms;
using IXSAVIO.Business;
using IXSAVIO.Model.Model;
using Microsoft.Extensions.Configuration;
using System.Windows.Media.Animation;
using System.Net.Http.Json;
using System.Net.Http;
using Newtonsoft.Json;
using System.Windows.Controls.Primitives;
using System.Timers;
using System.Net.Http.Headers;
using System.Data;
using System.Xml.Serialization;
using System.Diagnostics;
using IXSAVIO.Logger;
using System.Windows.Threading;
using System.Threading;
using System.IO;

namespace IXSAVIO.Desktop.WPF_Forms
{
    /// <summary>
    /// Home.xaml
    /// </summary>
    public partial class Home : Window
    {

        /// <summary>
        /// Static so that the static timer methods can build CardQueueBLL instances with it. The
        /// constructor sets it from configuration.
        /// </summary>
        public static string labid;
        /// <summary>
        /// Read from CustomerCodeCardPath.txt. Printcard overwrites this target file for every
        /// card.
        /// </summary>
        public static string _FilePath = "";
        /// <summary>
        /// Read from BatPath.txt. This script is run once per card, after the card file has been
        /// written.
        /// </summary>
        public static string _BatFilePath = "";
        public IConfiguration Configuration { get; private set; }
        /// <summary>
        /// Set by Window_Loaded and checked by getData on every timer tick.
        /// </summary>
        public static bool isPrinterDevice = false;
        public Home()
        {
            string appConfigPath = Path.Combine(Directory.GetCurrentDirectory (), "appsettings.json");

            IConfigurationBuilder builder = new ConfigurationBuilder()
                .SetBasePath(Directory.GetCurrentDirectory())
                .AddJsonFile(appConfigPath, optional: false, reloadOnChange: true);

            this.Configuration = builder.Build();
            labid = Configuration.GetSection("Settings").GetSection("SecretLabID").Value;
            // Both path files are read only here. A path pasted into a newly created file
            // therefore takes effect the next time Home is constructed; until then the
            // corresponding static stays "".
            if (File.Exists("CustomerCodeCardPath.txt"))
            {
                _FilePath = File.ReadAllText("CustomerCodeCardPath.txt");

            }
            else
            {
                // Disposing the stream returned by File.Create releases the handle, so the empty
                // file is not held open while Notepad edits it.
                File.Create("CustomerCodeCardPath.txt").Dispose();
                Process.Start("notepad.exe", "CustomerCodeCardPath.txt");
                PrintMessage("Please Past The Path Of Text File ");
            }
            if (File.Exists("BatPath.txt"))
            {
                _BatFilePath = File.ReadAllText("BatPath.txt");

            }
            else
            {
                File.Create("BatPath.txt").Dispose();
                Process.Start("notepad.exe", "BatPath.txt");
                PrintMessage("Please Past The Path Of Bat File ");
            }

            InitializeComponent();
        }

        #region Print Service

        /// <summary>
        /// Keeping the reference in a static field stops the running timer from being garbage
        /// collected.
        /// </summary>
        static System.Threading.Timer _timer = null;
        static readonly object _printLock = new object();
        private static void TimerCallback(Object o)
        {
            // A tick that comes while the last run still prints is skipped, so no card is fetched twice.
            if (!Monitor.TryEnter(_printLock))
                return;
            try
            {
                getData();
            }
            finally
            {
                Monitor.Exit(_printLock);
            }
        }
        public static void PrintMessage(string message)
        {
            IXSAVIOLogger.LogError(message);
        }
        /// <summary>
        /// Fetches every queued card and prints them in order. An exception stops the remaining
        /// cards for this tick and is only logged; the next tick fetches the queue again.
        /// </summary>
        private static void getData()
        {
            if (isPrinterDevice)
            {
                PrintMessage("Start Getting Data ..");
                try
                {
                    CardQueueBLL cardQueueBLL = new CardQueueBLL(labid);
                    List<CardQueue> CardQueues = cardQueueBLL.GetAllCardQueues();
                    foreach (var card in CardQueues)
                    {
                        Printcard(card.ID, card.cardCode, card.cardName, card.cardMembership);
                        // Printcard waits for the script, so the next card overwrites the shared file
                        // only after it was read; the pause stays between cards.
                        Thread.Sleep(1200);
                    }
                }
                catch (Exception ex)
                {
                    PrintMessage(ex.Message);
                }
            }
            else
                System.Windows.MessageBox.Show("لا يمكنك تفعيل خاصية الطباعة علي جهاز غير منصب عليه إعدادات طباعة كروت العضوية "
                           , "خطــأ", MessageBoxButton.OK, MessageBoxImage.Error);

        }
        /// <summary>
        /// Writes one line per card in the form "code | name | membership", for example "C7 | Name
        /// | Gold", then runs the batch script that reads that file.
        /// </summary>
        private static void Printcard(int id, string code, string name, string memperShip)
        {
            string messaged = $"{code} | {name} | {memperShip}" ;
            PrintMessage(messaged);
            byte[] bytes = Encoding.UTF8.GetBytes(messaged);
            string unicodeString = Encoding.UTF8.GetString(bytes);


            // Code page 1256 is not available on .NET Core until CodePagesEncodingProvider is
            // registered, and registering it again on every call is allowed. Characters that the
            // code page lacks are written as '?'.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Encoding arabicEncoding = Encoding.GetEncoding("windows-1256");

            File.WriteAllText(_FilePath, unicodeString, arabicEncoding);

            ProcessStartInfo processInfo = new ProcessStartInfo();
            processInfo.FileName = _BatFilePath;
            processInfo.CreateNoWindow = true;
            processInfo.WindowStyle = ProcessWindowStyle.Hidden;

            Process process = new Process();
            process.StartInfo = processInfo;
            process.Start();
            // Blocks the timer thread, which still holds _printLock, until the script exits. A
            // script that never exits therefore stops all later printing.
            process.WaitForExit();
            CardQueueBLL cardQueueBLL = new CardQueueBLL(labid);
            // The card is marked printed once the script has ended, whatever the script's
            // outcome.
            cardQueueBLL.UpdatePrintAsPrinted(id);


        }
        #endregion



        private void LoadCardPrintProceess(object sender, RoutedEventArgs e)
        {
            // The first tick is immediate, then one every 60000 ms. A tick during a longer run, for
            // example 50 cards at 1.2 s each, is skipped by TimerCallback.
            _timer = new System.Threading.Timer(TimerCallback, null, 0,
             60 * 1000);
            // Disabling the button prevents a second click from replacing _timer with another
            // timer.
            PrintProccessBtn.IsEnabled = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            // Boolean.Parse throws when Settings:IsPrinterDevice is missing or is not "true" or
            // "false".
            isPrinterDevice = Boolean.Parse(Configuration.GetSection("Settings").GetSection("IsPrinterDevice").Value);
            if (isPrinterDevice)
            {
                PrintProccessBtn.Visibility = Visibility.Visible;
                // Appends text to whatever the label already shows.
                note_label.Content = (note_label.Content)?.ToString() + "او طباعة الكروت";
            }
            else
                PrintProccessBtn.Visibility = Visibility.Hidden;
        }
        private void ExitButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Matches every process with this name, including the current one, so the app ends at
            // once without its normal shutdown.
            Process[] p = Process.GetProcessesByName("IXSAVIO.Desktop");
            foreach (var item in p)
            {
                item.Kill();
            }
        }
    }
}
