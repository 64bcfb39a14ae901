/*
 * Runs the login screen. On creation it reads a server name from a text file in the app's
 * documents folder, probes that server, and records the result in the connection label's text,
 * colour and a "YES"/"NO" tag. The OK button reads that tag instead of probing again. With "YES"
 * it shows a progress dialog and, on a thread-pool thread, downloads the user list and checks the
 * typed user id and hashed password. On success it fills the shared Public_Variables lists from
 * the server and starts MainActivity, and the valid_user field decides whether a failure alert
 * appears when the dialog closes.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Json;
using EBS_Standard_Library;
using Newtonsoft.Json;
using Android.Graphics;
using Android.Provider;
using System.Threading;
using System.IO;
using ZXing.Mobile;
using ZXing.Common;


namespace ObdeVel
{
    [Activity(Label = "VALNOTEC Software", MainLauncher = true, Theme = "@android:style/Theme.NoTitleBar", NoHistory = true)]
    public class LoginActivity : Activity
    {
        /// <summary>
        /// Download_Users replaces this list with a new one on every login attempt; it is never
        /// appended to.
        /// </summary>
        List<User> users = new List<User>();
        string servername = "";
        /// <summary>
        /// The login worker thread writes this field and Dialog_DismissEvent reads it on the UI
        /// thread. It must hold its final value before the progress dialog is dismissed, because
        /// the dismiss handler uses it to decide whether to show the failure alert.
        /// </summary>
        bool valid_user;
        /// <summary>
        /// Holds only the probe result from OnCreate. OnActivityResult does not update it; the OK
        /// button relies on the label's Tag instead.
        /// </summary>
        bool connection_to_server;

/// <summary>
/// The probe here runs synchronously on the UI thread. When a server name is set, it can block for
/// up to the 2000 ms request timeout before the screen finishes setting up.
/// </summary>
protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.login_layout);
            Public_Variables.public_current_deviceID = Settings.Secure.GetString(ContentResolver, Settings.Secure.AndroidId);
            TextView lbl_ConnectionStatus;
            lbl_ConnectionStatus = FindViewById<TextView>(Resource.Id.lbl_ConnectionStatus);
            lbl_ConnectionStatus.Click += Lbl_ConnectionStatus_Click;
            TextView lbl_License_Title = FindViewById<TextView>(Resource.Id.lbl_License_Title);
            lbl_License_Title.Click += Lbl_License_Title_Click;
            TextView lbl_Title2 = FindViewById<TextView>(Resource.Id.lbl_Title2);
            // Both title labels share one handler, so tapping either one opens the license screen.
            lbl_Title2.Click += Lbl_License_Title_Click;

            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            // If the file is missing, servername stays "". The probe below then returns false
            // immediately, and the label shows the no-connection text.
            string filename = System.IO.Path.Combine(path, "ServerComputerName.txt");
            if (System.IO.File.Exists(filename))
            {
                using (FileStream fs = File.Open(filename, FileMode.OpenOrCreate, FileAccess.Read))
                {
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        // Trim removes a trailing newline or spaces, so a file containing "host\n"
                        // yields "host".
                        servername = sr.ReadToEnd().Trim();
                        Public_Variables.public_server_name = servername;
                    }
                }
            }

            // CmdLoginOk_Click1 only tests the Tag set below ("YES" or "NO"); the text and colour
            // are for display.
            connection_to_server = Test_Connection_To_Server();
            if (connection_to_server)
            {
                lbl_ConnectionStatus.Text = servername;
                lbl_ConnectionStatus.SetTextColor(Android.Graphics.Color.ForestGreen);
                lbl_ConnectionStatus.Tag = "YES";
            }
            else
            {
                lbl_ConnectionStatus.Text = "No connection to server, click here!";
                lbl_ConnectionStatus.SetTextColor(Android.Graphics.Color.Red);
                lbl_ConnectionStatus.Tag = "NO";
            }

            Button CmdLoginOk = FindViewById<Button>(Resource.Id.CmdLoginOk);
            CmdLoginOk.Click += CmdLoginOk_Click1;
            Button CmdLoginCancel = FindViewById<Button>(Resource.Id.CmdLoginCancel);
            CmdLoginCancel.Click += CmdLoginCancel_Click1;

         }

        private void Lbl_License_Title_Click(object sender, EventArgs e)
        {
            Intent Main_Activity_Intent = new Intent(Android.App.Application.Context, typeof(LicenseInfoActivity));
            StartActivity(Main_Activity_Intent);
        }

        /// <summary>
        /// Fetches GET /api/user into users. Any exception, whether a network error, an HTTP error
        /// status or bad JSON, leaves users as an empty list. In that case the login loop finds no
        /// matching id and the login fails instead of throwing.
        /// </summary>
        void Download_Users()
        {
            users = new List<User>();
            try
            {
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(new Uri("http://" + servername.Trim() + ":7100/api/user"));
                httpRequest.ContentType = "application/json";
                httpRequest.Method = "GET";
                using (WebResponse response = httpRequest.GetResponse())
                {
                    using (var stream = response.GetResponseStream())
                    {
                        // The body is first parsed by System.Json and then turned back into text
                        // for Newtonsoft, so it must be valid JSON for both parsers.
                        JsonValue jsonDoc = JsonValue.Load(stream);
                        users = JsonConvert.DeserializeObject<List<User>>(jsonDoc.ToString().Trim());
                    }
                }
            }
            catch
            {
                users = new List<User>();
            }
        }

        /// <summary>
        /// Environment.Exit(0) ends the whole process rather than only finishing this activity.
        /// </summary>
        private void CmdLoginCancel_Click1(object sender, EventArgs e)
        {
            valid_user = false;
            System.Environment.Exit(0);
        }
        /// <summary>
        /// The OK handler runs in two stages. First it checks the connection Tag on the UI thread.
        /// Then it validates the user and downloads data on a pool thread, while a non-cancelable
        /// progress dialog is shown.
        /// </summary>
        private void CmdLoginOk_Click1(object sender, EventArgs e)
        {
            AlertDialog dialog;
            valid_user = false;
            TextView lbl_ConnectionStatus;
            lbl_ConnectionStatus = FindViewById<TextView>(Resource.Id.lbl_ConnectionStatus);
            // A "NO" tag stops here with an alert, so no download is tried without a reachable
            // server. A tag other than "YES" or "NO" would make the click do nothing.
            if (lbl_ConnectionStatus.Tag.ToString() == "NO")
            {
                new AlertDialog.Builder(this).SetPositiveButton("OK", (sndr, args) =>
                {
                    return;
                })
                .SetMessage("This android device can't connect to server, you can't login!")
                .SetTitle("No Connection").Show();
                return;
            }
            if (lbl_ConnectionStatus.Tag.ToString() == "YES")
            {
                var builder = new AlertDialog.Builder(this);
                // SetCancelable(false) keeps the user from closing the dialog during the
                // downloads. Closing the dialog is what triggers Dialog_DismissEvent and the
                // result alert.
                builder.SetView(Resource.Layout.progresslayout);
                builder.SetCancelable(false);
                dialog = builder.Create();
                dialog.DismissEvent += Dialog_DismissEvent;
                dialog.Show();

                // Network calls run on a pool thread so they do not block the UI thread.
                System.Threading.ThreadPool.QueueUserWorkItem(o =>
                {
                    Download_Users();
                    EditText txt_UserID = FindViewById<EditText>(Resource.Id.txt_UserName);
                    EditText txt_Password = FindViewById<EditText>(Resource.Id.txt_Password);
                    bool validuser = false;
                    // The first user whose userid equals the typed id (case-sensitive) decides the
                    // result. A password match makes it valid and a mismatch makes it invalid, and
                    // the loop stops either way. For example, with two "bob" entries, only the
                    // first entry's password is accepted. With no matching id, the result stays
                    // false.
                    for (int i = 0; i < users.Count; i++)
                    {
                        if (users[i].userid == txt_UserID.Text)
                        {
                            // Stored passwords are compared with the output of GenerateHashDigest,
                            // the Base64 text of the MD5 digest of the typed password.
                            if (users[i].password == GenerateHashDigest(txt_Password.Text))
                            {
                                validuser = true;
                                break;
                            }
                            else
                            {
                                validuser = false;
                                break;
                            }
                        }
                    }
                    // Published before any dismissal so the dismiss handler sees the final result.
                    valid_user = validuser;
                    if (validuser == true)
                    {
                        // A download that fails fails the login, as an exception on this thread
                        // would end the app.
                        try
                        {
                            // The server name is published first because
                            // Get_public_ItemGroup_Array and Get_public_PriceType_Array build
                            // their URLs from Public_Variables.public_server_name. If any download
                            // below throws, the later ones do not run and MainActivity is not
                            // started.
                            Public_Variables.public_server_name = servername.Trim();
                            Public_Variables.public_currentLoginID = txt_UserID.Text;
                            Download_Option();
                            Get_public_machineID();
                            Get_public_ItemGroup_Array();
                            Get_public_PriceType_Array();
                            Get_public_Items_Array();
                            Get_public_Customers_Array();
                            Get_public_SalePersons_Array();
                            Intent Main_Activity_Intent = new Intent(this, typeof(MainActivity));
                            StartActivity(Main_Activity_Intent);
                        }
                        catch
                        {
                            valid_user = false;
                        }
                    }
                    else
                    {
                        dialog.Dismiss();
                    }
                    // The dismissal is posted to the UI thread. It fires Dialog_DismissEvent,
                    // which shows the failure alert when valid_user is false.
                    RunOnUiThread(() =>
                    {
                        dialog.Dismiss();
                    });
                });

            }
        }

        /// <summary>
        /// Runs on every dismissal of the progress dialog. After a successful login nothing is
        /// shown. Otherwise a "Login Fail!" alert offers Ok, which stays on the login screen for
        /// another try, or Exit, which ends the process.
        /// </summary>
        private void Dialog_DismissEvent(object sender, EventArgs e)
        {
            if (valid_user == false)
            {
                new AlertDialog.Builder(this)
                .SetPositiveButton("Ok", (sndr, args) =>
                {
                    return;
                })
                .SetNegativeButton("Exit", (sndr, args) =>
                {
                    System.Environment.Exit(0);
                    return;
                })
                .SetMessage("Login Fail!       ")
                .SetTitle("Warning..").Show();
            }
        }

        /// <summary>
        /// Sets the machine id to the text after the single '|' in ebsCounterID.txt, with a default
        /// of "A". Any I/O error is swallowed and leaves "A".
        /// </summary>
        void Get_public_machineID()
        {
            Public_Variables.public_machineID = "A";
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            string filename = System.IO.Path.Combine(path, "ebsCounterID.txt");
            try
            {
                using (FileStream fs = File.Open(filename, FileMode.OpenOrCreate, FileAccess.Read))
                {
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        var internet_file_lines = sr.ReadToEnd().Split('|');
                        // Only a split into exactly two parts is used. "x|B" gives "B", while "B"
                        // or "a|b|c" keep "A".
                        if (internet_file_lines.Length == 2)
                        {
                            Public_Variables.public_machineID = internet_file_lines[1];
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Replaces the shared item-group list with the one from /api/itemgroup. Exceptions are not
        /// caught here and reach the try block in the login worker. If the request fails, the empty
        /// list set below stays in place.
        /// </summary>
        void Get_public_ItemGroup_Array()
        {
            Public_Variables.public_itemgroup = new List<ItemGroup>();
            string url = "http://" + Public_Variables.public_server_name + ":7100/api/itemgroup";
            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(new Uri(url));
            httpRequest.ContentType = "application/json";
            httpRequest.Method = "GET";
            using (WebResponse response = httpRequest.GetResponse())
            {
                using (var stream = response.GetResponseStream())
                {
                    JsonValue jsonDoc = JsonValue.Load(stream);
                    Public_Variables.public_itemgroup = JsonConvert.DeserializeObject<List<ItemGroup>>(jsonDoc.ToString().Trim());
                }
            }
        }
        /// <summary>
        /// Follows the same pattern as Get_public_ItemGroup_Array for /api/pricetype, also using
        /// the host from Public_Variables.
        /// </summary>
        void Get_public_PriceType_Array()
        {
            Public_Variables.public_pricetype = new List<PriceType>();
            string url = "http://" + Public_Variables.public_server_name + ":7100/api/pricetype";
            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(new Uri(url));
            httpRequest.ContentType = "application/json";
            httpRequest.Method = "GET";
            using (WebResponse response = httpRequest.GetResponse())
            {
                using (var stream = response.GetResponseStream())
                {
                    JsonValue jsonDoc = JsonValue.Load(stream);
                    Public_Variables.public_pricetype = JsonConvert.DeserializeObject<List<PriceType>>(jsonDoc.ToString().Trim());
                }
            }
        }
        /// <summary>
        /// Uses the servername field rather than Public_Variables. On the login path, both hold the
        /// same trimmed host.
        /// </summary>
        void Get_public_Items_Array()
        {
            Public_Variables.public_items = new List<Item>();
            string url = "http://" + servername + ":7100/api/item";
            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(new Uri(url));
            httpRequest.ContentType = "application/json";
            httpRequest.Method = "GET";
            using (WebResponse response = httpRequest.GetResponse())
            {
                using (var stream = response.GetResponseStream())
                {
                    JsonValue jsonDoc = JsonValue.Load(stream);
                    Public_Variables.public_items = JsonConvert.DeserializeObject<List<Item>>(jsonDoc.ToString().Trim());
                }
            }
        }
        /// <summary>
        /// Downloads /api/customer into the shared customer list. Errors propagate to the caller,
        /// leaving the empty list set below.
        /// </summary>
        void Get_public_Customers_Array()
        {
            Public_Variables.public_customers = new List<Customer>();
            string url = "http://" + servername + ":7100/api/customer";
            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(new Uri(url));
            httpRequest.ContentType = "application/json";
            httpRequest.Method = "GET";
            using (WebResponse response = httpRequest.GetResponse())
            {
                using (var stream = response.GetResponseStream())
                {
                    JsonValue jsonDoc = JsonValue.Load(stream);
                    Public_Variables.public_customers = JsonConvert.DeserializeObject<List<Customer>>(jsonDoc.ToString().Trim());
                }
            }
        }
        /// <summary>
        /// Downloads /api/saleperson into the shared sale-person list, following the same rules as
        /// the customer download.
        /// </summary>
        void Get_public_SalePersons_Array()
        {
            Public_Variables.public_salepersons = new List<EBS_Standard_Library.SalePerson>();
            string url = "http://" + servername + ":7100/api/saleperson";
            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(new Uri(url));
            httpRequest.ContentType = "application/json";
            httpRequest.Method = "GET";
            using (WebResponse response = httpRequest.GetResponse())
            {
                using (var stream = response.GetResponseStream())
                {
                    JsonValue jsonDoc = JsonValue.Load(stream);
                    Public_Variables.public_salepersons = JsonConvert.DeserializeObject<List<EBS_Standard_Library.SalePerson>>(jsonDoc.ToString().Trim());
                }
            }
        }

        /// <summary>
        /// Loads /api/programoption and copies each known optionid into its matching
        /// Public_Variables field. Unknown ids are ignored, and if an id repeats, the last row
        /// wins. bool.Parse and int.Parse throw on malformed values, which aborts the login through
        /// the caller's catch.
        /// </summary>
        void Download_Option()
        {

            var Options = new List<ProgramOption>();
            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(new Uri("http://" + servername.Trim() + ":7100/api/programoption"));
            httpRequest.ContentType = "application/json";
            httpRequest.Method = "GET";
            using (WebResponse response = httpRequest.GetResponse())
            {
                using (var stream = response.GetResponseStream())
                {
                    JsonValue jsonDoc = JsonValue.Load(stream);
                    Options = JsonConvert.DeserializeObject<List<ProgramOption>>(jsonDoc.ToString().Trim());
                }
            }

            // An empty list resets the five non-numeric settings. The four decimal-place settings
            // keep whatever values they held before.
            if (Options.Count > 0)
            {
                for (int i1 = 0; i1 < Options.Count; i1++)
                {
                    if (Options[i1].optionid == "DISTY") Public_Variables.DiscoutTypeOption_DISTY = Options[i1].value;
                    if (Options[i1].optionid == "SPDIS") Public_Variables.DiscountWithSalePrice_SPDIS = bool.Parse(Options[i1].value);
                    if (Options[i1].optionid == "SPTAX") Public_Variables.TaxWithSalePrice_SPTAX = bool.Parse(Options[i1].value);
                     if (Options[i1].optionid == "SACUS") Public_Variables.Customer_SACUS = bool.Parse(Options[i1].value);
                    if (Options[i1].optionid == "SAPER") Public_Variables.SalePerson_SAPER = bool.Parse(Options[i1].value);
                    if (Options[i1].optionid == "SPDEC") Public_Variables.public_price_dec_places = int.Parse(Options[i1].value);
                    if (Options[i1].optionid == "DCDEC") Public_Variables.public_discount_dec_places = int.Parse(Options[i1].value);
                    if (Options[i1].optionid == "TXDEC") Public_Variables.public_tax_dec_places = int.Parse(Options[i1].value);
                    if (Options[i1].optionid == "QTDEC") Public_Variables.public_qty_dec_places = int.Parse(Options[i1].value);
                }
            }
            else
            {
                Public_Variables.DiscoutTypeOption_DISTY = "p";
                Public_Variables.DiscountWithSalePrice_SPDIS = false;
                Public_Variables.TaxWithSalePrice_SPTAX = false;
                Public_Variables.Customer_SACUS = false;
                Public_Variables.SalePerson_SAPER = false;
            }
        }

        /// <summary>
        /// Opens DownloadActivity with request code 0. OnActivityResult ignores both the code and
        /// the result.
        /// </summary>
        private void Lbl_ConnectionStatus_Click(object sender, EventArgs e)
        {
            Intent Main_Activity_Intent = new Intent(this, typeof(DownloadActivity));
            StartActivityForResult(Main_Activity_Intent,0);
        }
        /// <summary>
        /// Runs whenever DownloadActivity returns, whatever its result. It adopts whatever server
        /// name is now in Public_Variables and probes that server again synchronously on the UI
        /// thread, updating the label and Tag.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            servername = Public_Variables.public_server_name;
            TextView lbl_ConnectionStatus;
            lbl_ConnectionStatus = FindViewById<TextView>(Resource.Id.lbl_ConnectionStatus);

            if (Test_Connection_To_Server())
            {
                lbl_ConnectionStatus.Text = servername;
                lbl_ConnectionStatus.SetTextColor(Android.Graphics.Color.ForestGreen);
                lbl_ConnectionStatus.Tag = "YES";
            }
            else
            {
                lbl_ConnectionStatus.Text = "No connection to server, click here!";
                lbl_ConnectionStatus.SetTextColor(Android.Graphics.Color.Red);
                lbl_ConnectionStatus.Tag = "NO";
            }

          }

        /// <summary>
        /// A null name is normalised to "", and an empty name returns false without a request.
        /// Otherwise it sends GET /api/programoption with a 2000 ms timeout. Any response counts as
        /// success; the body is not read. Any exception, including the WebException that
        /// HttpWebRequest throws for error status codes, gives false.
        /// </summary>
        bool Test_Connection_To_Server()
        {
            bool return_value = false;
            if (servername == null) servername = "";
            if (servername != "")
            {
                string url = "http://" + servername.Trim() + ":7100/api/programoption";
                try
                {
                    HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(new Uri(url));
                    httpRequest.ContentType = "application/json";
                    httpRequest.Method = "GET";
                    httpRequest.Timeout = 2000;
                    using (WebResponse response = httpRequest.GetResponse())
                    {
                        using (var stream = response.GetResponseStream())
                        {
                            return_value = true;
                        }
                    }
                }
                catch
                {
                    return_value = false;
                }
            }
            return return_value;
        }



        /// <summary>
        /// Hashes the UTF-8 bytes with MD5 and returns them as Base64. The 16-byte digest always
        /// becomes a 24-character string ending in "==".
        /// </summary>
        string GenerateHashDigest(string source)
        {
            string return_value = "";
            System.Security.Cryptography.HashAlgorithm hashImplementation = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] srcArray = System.Text.Encoding.UTF8.GetBytes(source);
            byte[] hashArray = hashImplementation.ComputeHash(srcArray);
            return_value = Convert.ToBase64String(hashArray);
            return return_value;
        }



    }
}
