/*
 * Shows the main menu after login and sends each tile to its screen. Items, Sale and Vouchers
 * first run a synchronous probe with a 2-second timeout against the server in Public_Variables.
 * They open their activity only if the server answers, and show an alert otherwise. Options and
 * Contact Us open with no check, Logout restarts LoginActivity in a cleared task, and Back kills
 * the process.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EBS_Standard_Library;
using ERS_Model;
using Newtonsoft.Json;
using System.Net;
using System.Json;
using ZXing.Mobile;

namespace ObdeVel
{
    [Activity(Label = "@string/app_name", Theme = "@android:style/Theme.NoTitleBar")]
    public class MainActivity : Activity
    {
      /// <summary>
      /// Back ends the whole process instead of returning to a previous screen. LoginActivity is
      /// declared NoHistory, so it is not kept behind this activity.
      /// </summary>
      public override void OnBackPressed()
      {
        Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
      }

        /// <summary>
        /// Each id must exist in the main_menu layout. Otherwise FindViewById returns null and the
        /// Click subscription throws.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.main_menu);

            LinearLayout MainLayout_Item;
            MainLayout_Item = FindViewById<LinearLayout>(Resource.Id.MainLayout_Item);
            MainLayout_Item.Click += MainLayout_Item_Click;

            LinearLayout MainLayout_Sale;
            MainLayout_Sale = FindViewById<LinearLayout>(Resource.Id.MainLayout_Sale);
            MainLayout_Sale.Click += MainLayout_Sale_Click;

            LinearLayout MainLayout_Option;
            MainLayout_Option = FindViewById<LinearLayout>(Resource.Id.MainLayout_Option);
            MainLayout_Option.Click += MainLayout_Option_Click;

            LinearLayout MainLayout_Logout;
            MainLayout_Logout = FindViewById<LinearLayout>(Resource.Id.MainLayout_Logout);
            MainLayout_Logout.Click += MainLayout_Logout_Click;

            LinearLayout MainLayout_ContactUs;
            MainLayout_ContactUs = FindViewById<LinearLayout>(Resource.Id.MainLayout_ContactUs);
            MainLayout_ContactUs.Click += MainLayout_ContactUs_Click;

            LinearLayout MainLayout_Vouchers;
            MainLayout_Vouchers = FindViewById<LinearLayout>(Resource.Id.MainLayout_Vouchers);
            MainLayout_Vouchers.Click += MainLayout_Vouchers_Click;

        }

        /// <summary>
        /// Same probe as in LoginActivity, but it uses Public_Variables.public_server_name as
        /// stored, without trimming. An empty name returns false without sending a request.
        /// </summary>
        bool Test_Connection_To_Server()
        {
            bool return_value = false;
            if (Public_Variables.public_server_name != "")
            {
                string url = "http://" + Public_Variables.public_server_name + ":7100/api/programoption";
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
        /// Checks the connection on every tap, so a lost server blocks the voucher list even after
        /// a successful login.
        /// </summary>
        private void MainLayout_Vouchers_Click(object sender, EventArgs e)
        {
            bool connection_to_server;
            connection_to_server = Test_Connection_To_Server();
            if (connection_to_server)
            {
                Intent Activity = new Intent(this, typeof(SaleVouchersListActivity));
                StartActivity(Activity);
            }
            else
            {
                new AlertDialog.Builder(this)
                .SetPositiveButton("OK", (sndr, args) =>
                {
                    return;
                })
                .SetMessage("This device is not connected to server! So, you can't view old sale vouchers.")
                .SetTitle("No connection to server").Show();
            }
        }

        private void MainLayout_ContactUs_Click(object sender, EventArgs e)
        {
            Intent Activity = new Intent(this, typeof(ContactUsActivity));
            StartActivity(Activity);
        }

        /// <summary>
        /// NewTask together with ClearTask removes every activity in the task before LoginActivity
        /// starts, so Back cannot return to the menu. The new LoginActivity reads the server file
        /// again and probes the server again.
        /// </summary>
        private void MainLayout_Logout_Click(object sender, EventArgs e)
        {
            Intent Activity = new Intent(this, typeof(LoginActivity));
            Activity.SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask | ActivityFlags.ClearTask);
            StartActivity(Activity);
            Finish();
        }

        private void MainLayout_Option_Click(object sender, EventArgs e)
        {
            Intent Activity = new Intent(this, typeof(OptionsActivity));
            StartActivity(Activity);
        }

        /// <summary>
        /// Opens sales only after a successful probe, passing an empty VoucherID every time.
        /// </summary>
        private void MainLayout_Sale_Click(object sender, EventArgs e)
        {
            bool connection_to_server;
            connection_to_server = Test_Connection_To_Server();
                if (connection_to_server)
                {
                    Intent Activity = new Intent(this, typeof(SalesActivity));
                    Activity.PutExtra("VoucherID", "");
                    StartActivity(Activity);
                }
                else
                {
                    new AlertDialog.Builder(this)
                    .SetPositiveButton("OK", (sndr, args) =>
                    {
                        return;
                    })
                    .SetMessage("This device is not connected to server! So, you can't sale.")
                    .SetTitle("No connection to server").Show();
                }
        }

        /// <summary>
        /// Opens the item list only if the server answers the probe; otherwise shows an alert.
        /// </summary>
        private void MainLayout_Item_Click(object sender, EventArgs e)
        {
            bool connection_to_server;
            connection_to_server = Test_Connection_To_Server();
            if (connection_to_server)
            {
                Intent Activity = new Intent(this, typeof(ItemsActivity));
                StartActivity(Activity);
            }
            else
            {
                new AlertDialog.Builder(this)
                .SetPositiveButton("OK", (sndr, args) =>
                 {
                     return;
                 })
                .SetMessage("This device is not connected to server!, So, you can't open item.")
                .SetTitle("No connection to server").Show();
            }
        }

    }
}
