/*
 * Shows the sale vouchers for a start date and a search text, with a count and four money totals.
 * Each load hides the keyboard and shows a wait dialog that can't be cancelled. A thread-pool
 * thread then builds a new VoucherListRecViewAdapter from the trimmed field texts and dismisses
 * the dialog on the UI thread. Dialog_DismissEvent attaches that adapter and fills in the summary.
 * The date is picked through SelectDateActivity, which returns "selected_date" along with the
 * "tag_value" it was sent. Tapping a voucher opens SalesActivity with its id.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.Support.V7.Widget;
using EBS_Standard_Library;
using System;
using System.Threading;

namespace ObdeVel
{
    [Activity(Label = "SaleVouchersListActivity", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, Theme = "@android:style/Theme.NoTitleBar")]
    public class SaleVouchersListActivity : Activity
    {
        /// <summary>
        /// This is a placeholder built with empty filters and true. Each load replaces it with an
        /// adapter built from the fields and false, and that adapter is what Dialog_DismissEvent
        /// binds.
        /// </summary>
        VoucherListRecViewAdapter mAdapter = new VoucherListRecViewAdapter("", "", true);

        /// <summary>
        /// base is not called, so Back does not finish this activity; it only starts MainActivity.
        /// </summary>
        public override void OnBackPressed()
        {
            Intent i = new Intent(this, typeof(MainActivity));
            StartActivity(i);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Custom_SaleVoucherList_Layout);

            // Keeps the soft keyboard closed when the screen opens, even though the layout has a
            // search box.
            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);

            EditText txt_startdate = FindViewById<EditText>(Resource.Id.txt_startDate_in_VoucherList);
            // Today's short date in the current culture. This same text is later read by
            // DateTime.Parse in SelectDateActivity and passed to the adapter.
            txt_startdate.Text = DateTime.Now.ToShortDateString();
            // The tag goes to the picker as "tag_value" and comes back unchanged. OnActivityResult
            // only applies a result whose tag is "StartDate".
            txt_startdate.Tag = "StartDate";
            txt_startdate.Click += txt_Date_Click;

            EditText mySearchBox = FindViewById<EditText>(Resource.Id.searchBox_in_VoucherList);
            // Any editor action from the keyboard, such as Search or Done, reloads the list. The
            // handler swallows any exception from the load.
            mySearchBox.EditorAction += MySearchBox_EditorAction;

            Button cmdsearch = FindViewById<Button>(Resource.Id.CmdSearch_in_VoucherList);
            cmdsearch.Click += CmdSearch_in_VoucherList_Click;

            Load_RecyclerView_for_List();

        }

        private void MySearchBox_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            try
            {
                Load_RecyclerView_for_List();
            }
            catch { }
        }

        /// <summary>
        /// Runs before every load so the keyboard does not cover the wait dialog or the results.
        /// </summary>
        void Hide_searchbox_foucs_and_keyboard()
        {
            EditText txtsearch = FindViewById<EditText>(Resource.Id.searchBox_in_VoucherList);
            Android.Views.InputMethods.InputMethodManager inputManager = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Context.InputMethodService);
            inputManager.HideSoftInputFromWindow(txtsearch.WindowToken, 0);
        }

        private void CmdSearch_in_VoucherList_Click(object sender, EventArgs e)
        {
            Load_RecyclerView_for_List();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // A Cancel from the picker returns no "selected_date", so the HasExtra check drops it
            // before the result code is even checked.
            if (data != null)
            {
                if (data.HasExtra("selected_date"))
                {
                    base.OnActivityResult(requestCode, resultCode, data);
                    if (resultCode == Result.Ok && data.GetStringExtra("tag_value") == "StartDate")
                    {
                        var start_date = FindViewById<EditText>(Resource.Id.txt_startDate_in_VoucherList);
                        // The returned short date is parsed and formatted again, so the field
                        // keeps the culture's short date form.
                        start_date.Text = DateTime.Parse(data.GetStringExtra("selected_date")).ToShortDateString();

                        Load_RecyclerView_for_List();
                    }
                }
            }
        }

        private void txt_Date_Click(object sender, EventArgs e)
        {
            var txt = (EditText)sender;

            // The request code is 0 and OnActivityResult ignores it; the tag is what routes the
            // result back to this field.
            Intent cal = new Intent(this, typeof(SelectDateActivity));
            cal.PutExtra("original_date", txt.Text);
            cal.PutExtra("tag_value", txt.Tag.ToString());

            StartActivityForResult(cal, 0);
        }

        /// <summary>
        /// Each call makes a new dialog and subscribes to its dismissal. The list is bound only
        /// when that dialog closes, after the new adapter has been assigned.
        /// </summary>
        private void Load_RecyclerView_for_List()
        {
            Hide_searchbox_foucs_and_keyboard();

            AlertDialog.Builder dialogBuilder = new AlertDialog.Builder(this);
            dialogBuilder.SetView(Resource.Layout.Custom_PleaseWaitPopUp_Layout);
            dialogBuilder.SetCancelable(false);

            var the_dialog = dialogBuilder.Create();
            the_dialog.DismissEvent += Dialog_DismissEvent;
            the_dialog.Show();

            ThreadPool.QueueUserWorkItem(o =>
            {
                var start_date = FindViewById<EditText>(Resource.Id.txt_startDate_in_VoucherList);
                EditText mySearchBox = FindViewById<EditText>(Resource.Id.searchBox_in_VoucherList);

                // The adapter is assigned before Dismiss is posted to the UI thread, so the
                // dismiss handler sees the new adapter.
                mAdapter = new VoucherListRecViewAdapter(start_date.Text.Trim(), mySearchBox.Text.Trim(), false);

                RunOnUiThread(() =>
                {
                    the_dialog.Dismiss();
                });
            });

        }


        /// <summary>
        /// Sets up a one-column vertical grid and attaches the current adapter. It subscribes to
        /// ItemClick on that adapter, which is a new instance on every load. Then it writes the row
        /// count and the totals.
        /// </summary>
        private void Dialog_DismissEvent(object sender, EventArgs e)
        {
            RecyclerView mRecyclerView = FindViewById<RecyclerView>(Resource.Id.Recyclerview_in_VoucherList);

            RecyclerView.LayoutManager mLayoutManager = new GridLayoutManager(this, 1, Android.Support.V7.Widget.LinearLayoutManager.Vertical, false);
            mRecyclerView.SetLayoutManager(mLayoutManager);
            mRecyclerView.SetAdapter(mAdapter);

            mAdapter.ItemClick += MAdapter_ItemClick;

            TextView txt_avp = FindViewById<TextView>(Resource.Id.avp_txt_SV);
            // "#,0" groups digits and drops decimals, so 1234 shows as "1,234" under a culture
            // that uses commas.
            txt_avp.Text = mAdapter.ItemCount.ToString("#,0");

            TextView tv_grandtotal = FindViewById<TextView>(Resource.Id.grandtotal_amount_txt_SL);
            // The format is "N" plus the price decimal places; with 2 places, 1234.5 becomes
            // "1,234.50". The next three totals use the same format.
            tv_grandtotal.Text = mAdapter.GrandTotal_Amount.ToString("N" + Public_Variables.public_price_dec_places.ToString());

            TextView tv_dis = FindViewById<TextView>(Resource.Id.summary_CS_grandtotal_dis_txt_SL);
            tv_dis.Text = mAdapter.GrandTotal_Dis.ToString("N" + Public_Variables.public_price_dec_places.ToString());

            TextView tv_received = FindViewById<TextView>(Resource.Id.summary_CS_grandtotal_recieve_amount_txt_SL);
            tv_received.Text = mAdapter.GrandTotal_Received.ToString("N" + Public_Variables.public_price_dec_places.ToString());

            TextView tv_balance = FindViewById<TextView>(Resource.Id.summary_grandtotal_balance_amount_txt_SL);
            tv_balance.Text = mAdapter.GrandTotal_Balance.ToString("N" + Public_Variables.public_price_dec_places.ToString());
        }

        private void MAdapter_ItemClick(object sender, int e)
        {
            bool need_to_edit = true;
            if (need_to_edit)
            {
                // The adapter raises ItemClick with the clicked SaleVoucher as sender and its
                // position as the argument.
                var click_item = (SaleVoucher)sender;

                Intent saleintent = new Intent(this, typeof(SalesActivity));
                saleintent.PutExtra("VoucherID", click_item.voucherid);
                StartActivity(saleintent);
            }
        }
    }

}
