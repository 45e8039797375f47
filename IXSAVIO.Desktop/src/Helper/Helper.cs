/*
 * Prints queued membership cards by polling. PrintCard reads the target text-file path and the
 * batch-file path once, then starts a timer that calls getData right away and every minute after
 * that. getData fetches the queued cards and passes each one to printcard. printcard writes the
 * card line to the shared text file, launches the batch file hidden, and marks the card as
 * printed. The two static paths set in PrintCard are shared by every later call.
 */
using IXSAVIO.Business;
using IXSAVIO.Model.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Timers;

namespace IXSAVIO.Desktop.Helper
{
    public static class Helper
    {
        /// <summary>
        /// Holds the whole text of CustomerCodeCardPath.txt, with nothing trimmed, so a trailing
        /// newline becomes part of the path; it stays "" until PrintCard reads the file.
        /// </summary>
        private static string _FilePath = "";
        private static string _BatFilePath = "";
        /// <summary>
        /// Kept in a static field so the timer stays referenced while it polls; its callbacks run
        /// on thread-pool threads.
        /// </summary>
        static System.Threading.Timer _timer = null;

        public static void PrintMessage(string message)
        {
        }

        /// <summary>
        /// Reads the path files once, starts a 60000 ms timer with an immediate first tick, then
        /// blocks the calling thread waiting for a key.
        /// </summary>
        private static void PrintCard()
        {
            PrintMessage("Call Database Every : ");
            PrintMessage(" Automaticly 1 minute ");
            if (File.Exists("CustomerCodeCardPath.txt"))
            {
                _FilePath = File.ReadAllText("CustomerCodeCardPath.txt");
            }
            else
            {
                // Dispose closes the stream that Create returns, so Notepad can open the empty
                // file; the path stays "" because it is read only here.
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
            // A due time of 0 gives an immediate first tick, then one every 60000 ms.
            _timer = new System.Threading.Timer(TimerCallback, null, 0,
             60 * 1000);
            Console.ReadKey();
        }

        private static void TimerCallback(Object o)
        {
            getData();
        }

        private static void printcard(int ID, string code, string name, string mempership)
        {
            // For example, code "C1", name "N" and membership "M" give "C1 | N | M".
            string cardLine = $"{code} | {name} | {mempership}";
            PrintMessage(cardLine);
            byte[] cardBytes = Encoding.UTF8.GetBytes(cardLine);
            string cardText = Encoding.UTF8.GetString(cardBytes);
            Encoding arabicEncoding = Encoding.GetEncoding("windows-1256");
            // Replaces the whole file with this single line.
            File.WriteAllText(_FilePath, cardText, arabicEncoding);

            ProcessStartInfo batInfo = new ProcessStartInfo();
            batInfo.FileName = _BatFilePath;
            batInfo.CreateNoWindow = true;
            batInfo.WindowStyle = ProcessWindowStyle.Hidden;
            Process batProcess = new Process();
            batProcess.StartInfo = batInfo;
            // The script is not waited for, so the card is marked printed as soon as the script
            // starts.
            batProcess.Start();

            // Uses a fixed lab id, not the one in appsettings.json.
            new CardQueueBLL("<lab-id>").UpdatePrintAsPrinted(ID);
        }

        private static void getData()
        {
            PrintMessage("Start Getting Data ..");
            try
            {
                // Cards are handled one at a time, in the order the list returns them.
                List<CardQueue> queuedCards = new CardQueueBLL("<lab-id>").GetAllCardQueues();
                foreach (var queuedCard in queuedCards)
                {
                    printcard(queuedCard.ID, queuedCard.cardCode, queuedCard.cardName, queuedCard.cardMembership);
                    // The script is not awaited, so this pause spaces out writes to the shared
                    // file.
                    Thread.Sleep(1200);
                }
            }
            catch (Exception ex)
            {
                // The loop stops at the first exception, so later cards are not handled in this
                // tick.
                PrintMessage(ex.Message);
                // Blocks the timer thread until a key is read.
                Console.ReadKey();
            }
        }
    }
}
