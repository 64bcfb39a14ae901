/*
 * Works as a date-picker dialog for another activity. It starts the picker on the "original_date"
 * extra when one is given. OK returns the picked date as a short date string in "selected_date"
 * with Result.Ok. Cancel returns Result.Canceled with neither "selected_date" nor "tag_value". The
 * received "tag_value" is sent back on OK so the caller can tell which field asked.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using System;

namespace ObdeVel
{
    [Activity(Label = "Select Date", Theme = "@android:style/Theme.Dialog")]
    public class SelectDateActivity : Activity
    {
        /// <summary>
        /// Starts empty and is set from the incoming extra, so OK always sends back a string.
        /// </summary>
        string tag_value = "";
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Custom_SelectDate_Layout);

            string originaldate = Intent.GetStringExtra("original_date") ?? "";
            tag_value = Intent.GetStringExtra("tag_value") ?? "";

            // An empty or missing "original_date" leaves the picker on its own default date.
            if (originaldate != null && originaldate.ToString() != "")
            {
                var datepicker = FindViewById<DatePicker>(Resource.Id.datepicker_in_Custom_DateSelect_Layout);
                datepicker.DateTime = System.DateTime.Parse(originaldate.ToString());
            }

            Button cmdok = FindViewById<Button>(Resource.Id.CmdSelectDateOk);
            cmdok.Click += Cmd_selectdate_Ok_Click;

            Button cmdcancel = FindViewById<Button>(Resource.Id.CmdSelectDateCancel);
            cmdcancel.Click += Cmd_selectdate_Cancel_Click;
        }

        private void Cmd_selectdate_Cancel_Click(object sender, EventArgs e)
        {
            // The caller drops this result because it carries no "selected_date".
            Intent result = new Intent(this, typeof(SaleVouchersListActivity));
            SetResult(Result.Canceled, result);

            Finish();
        }

        private void Cmd_selectdate_Ok_Click(object sender, EventArgs e)
        {
            DatePicker datepicker1 = FindViewById<DatePicker>(Resource.Id.datepicker_in_Custom_DateSelect_Layout);

            Intent result = new Intent(this, typeof(SaleVouchersListActivity));

            // Uses the current culture's short date form, which the caller reads back with
            // DateTime.Parse.
            result.PutExtra("selected_date", datepicker1.DateTime.ToShortDateString());
            result.PutExtra("tag_value", tag_value);

            SetResult(Result.Ok, result);
            Finish();
        }


    }
}
