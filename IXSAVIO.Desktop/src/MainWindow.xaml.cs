/*
 * Login window that later becomes the owner of Home. LoadForm builds Configuration from
 * appsettings.json, and every other handler reads it, so they rely on LoadForm having run first.
 * LoginBtn_Click posts the credentials through auth. A token then goes to startSignalRConnection,
 * which points the business layer at the lab's database, creates opencodebll, and opens one hub
 * connection per configured URI. Hub messages "openfile" and "openfiles" are routed to
 * OpenFileHandler, which relies on opencodebll already being set.
 */
using IXSAVIO.Logger;
using IXSAVIO.Desktop.WPF_Forms;
using IXSAVIO.Model.ViewModel.Modules.Secuirty;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.Http.Connections.Client;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Runtime;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using static System.Net.Mime.MediaTypeNames;

namespace IXSAVIO.Desktop
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Assigned in LoadForm and read by auth, LoginBtn_Click and startSignalRConnection.
        /// </summary>
        public IConfiguration Configuration { get; private set; }
        /// <summary>
        /// Created in startSignalRConnection before any hub connection is built, so the hub
        /// handlers that call OpenFileHandler find it set.
        /// </summary>
        Business.Helper.OpenCode opencodebll = null;
        public MainWindow()
        {
            InitializeComponent();
        }
        private void startSignalRConnection(string token, string labid)
        {
            // The business layer runs in process here: its context reads the lab's connection string from the static.
            Model.Model.MELMEBEXContext.ConnectionString = Util.IXSAVIOHelperUtilities.GetValueOfColumnBySeystemSecretID("SystemConectionString", labid);
            opencodebll = new Business.Helper.OpenCode(labid);
            // AuthHubURI may list several hub URLs separated by commas. For example, "u1,u2"
            // produces two connections, and both carry the same token.
            string AuthUri = Configuration.GetSection("Settings").GetSection("AuthHubURI").Value;
            if (AuthUri.Contains(','))
            {
                string[] Uris = AuthUri.Split(',');
                foreach (var uri in Uris)
                {
                    ConnectionConfiguration(token, uri);
                }
            }
            else
            {
                ConnectionConfiguration(token, AuthUri);
            }
        }

        /// <summary>
        /// Declared async void, so startSignalRConnection does not wait for it. Each URI's
        /// connection proceeds on its own after StartAsync yields.
        /// </summary>
        private async void ConnectionConfiguration(string token, string uri)
        {
            var connection = new HubConnectionBuilder().WithUrl(uri, options =>
            {
                // The client asks this provider whenever it needs a token, and it always returns
                // the login token captured here.
                options.AccessTokenProvider = async () => await Task.FromResult(token);

            })
              .Build();
            // Lets the hub probe whether this desktop client is connected. The reply is sent
            // without awaiting it.
            connection.On("isThisAlive", () =>
            {
                connection.InvokeAsync("desktopisalive");
            });
            connection.On<string>("openfile", filename =>
            {
                OpenFileHandler(filename);
            });
            // A batch of file codes is handled one at a time, in list order, exactly as single
            // "openfile" messages would be.
            connection.On<List<string>>("openfiles", fileCodes =>
            {
                foreach (var fileCode in fileCodes)
                {
                    OpenFileHandler(fileCode);
                }
            });
            // If the connection fails to start, the exception surfaces here and the lines below do
            // not run, so Home is not shown for that URI.
            await connection.StartAsync(new System.Threading.CancellationToken());

            // Every connection that starts successfully reaches this point. ShowDialog blocks this
            // method until Home closes, with the login window hidden meanwhile.
            Home homeForm = new Home();
            homeForm.Owner = this; // this is the window you call from, so you can "chain" 1 window open after another.
            this.Hide();
            homeForm.ShowDialog();
        }

        #region Open File By Code
        /// <summary>
        /// Asks the business layer to open the file by its code. Only the not-found marker result
        /// leads to a prompt; every other result ends the handler silently.
        /// </summary>
        private void OpenFileHandler(string filename)
        {
            string result = opencodebll.openFileByCode(filename);
            if (result == "FILNOTEXSISTERRORXC0801")
            {
                string message = $"ملف {filename}    {Environment.NewLine}  هذا الملف غير موجود يمكنك انشاء ملف جديد بنفس الأسم {Environment.NewLine}  هل تريد إنشاء ملف جديد ؟ {Environment.NewLine} . ";
                var messageBoxResult = MessageBox.Show(message, "File Not Found ."
                    , MessageBoxButton.YesNo, MessageBoxImage.Warning);
                switch (messageBoxResult)
                {
                    case MessageBoxResult.Yes:
                        break;
                    case MessageBoxResult.No:

                        break;
                }
            }

        }
        #endregion

        /// <summary>
        /// Builds a new HttpClient on BaseAPIURL and posts the serialized LoginRequest as UTF-8
        /// JSON. It returns the token when the server reports success, " -- " when the status is
        /// successful but IsSuccess is false (after showing an error box), and null for any error
        /// status.
        /// </summary>
        private async Task<string> auth(LoginRequest login)
        {
            HttpClient client = new HttpClient();
            var baseUrl = Configuration.GetSection("Settings").GetSection("BaseAPIURL").Value;
            client.BaseAddress = new Uri(baseUrl);
            string json = JsonConvert.SerializeObject(login);
            var data = new StringContent(json, Encoding.UTF8, "application/json");
            HttpResponseMessage response = await client.PostAsync("/Secuirty/Authenticate", data);
            // The body is read as JSON only on a success status, so an error status returns null whatever its body.
            LoginResponse result = response.IsSuccessStatusCode ? await response.Content.ReadFromJsonAsync<LoginResponse>() : null;
            if (response.IsSuccessStatusCode)
            {
                IXSAVIOLogger.LogError($" Login Response  : {result}");
                if (!result.IsSuccess)
                {
                    MessageBox.Show("حدث خطأ اثناء الدخول ", "خطـــأ");
                }

                return result.IsSuccess ? result.Token : " -- ";
            }
            else
            {
                return null;
            }
        }

        #region Form Event Loader
        /// <summary>
        /// appsettings.json is resolved against the process's current working directory. Because
        /// the file is not optional, a missing file makes Build throw.
        /// </summary>
        private void LoadForm(object sender, RoutedEventArgs e)
        {
            string appConfigPath = Path.Combine(Directory.GetCurrentDirectory(), "appsettings.json");

            IConfigurationBuilder builder = new ConfigurationBuilder()
                .SetBasePath(Directory.GetCurrentDirectory())
                .AddJsonFile(appConfigPath, optional: false, reloadOnChange: true);

            this.Configuration = builder.Build();

            txt_Passwrord.PasswordChar = '*';
            // Boolean.Parse throws when Settings:Production is missing or is not "true" or
            // "false". When it is false, the credential fields are prefilled.
            bool IsProduction = Boolean.Parse(Configuration.GetSection("Settings").GetSection("Production").Value);
            if (!IsProduction)
            {
                txt_Passwrord.Password = "<password>";
                txt_UserName.Text = "superadmin";
            }
        }

        private async void LoginBtn_Click(object sender, RoutedEventArgs e)
        {
            // The same SecretLabID value travels in the login request and is later used to look up
            // the lab's connection string.
            string labid = Configuration.GetSection("Settings").GetSection("SecretLabID").Value;
            LoginRequest model = new LoginRequest()
            {
                IsDesktop = true,
                labid = labid,
                lang = "ar",
                addons = false,
                password = txt_Passwrord.Password,
                username = txt_UserName.Text
            };

            var token = await auth(model);
            // Only a token starts the hub connections: a refused login (" -- ") or an error status (null) stops here.
            if (token == null || token == " -- ")
                return;
            startSignalRConnection(token, labid);
        }
        #endregion

    }
}
