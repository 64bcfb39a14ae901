/*
 * Lets the user edit a voucher note in a dialog-styled activity. It pre-fills the text box from
 * the "VoucherNote" intent extra and selects all of it. The OK button returns the trimmed text
 * under the same key with Result.Ok, then closes the activity.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace ObdeVel
{
    [Activity(Label = "Voucher Note" , Theme = "@android:style/Theme.Dialog")]
    public class VoucherNoteActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.voucher_note);

            Button cmdOk = FindViewById<Button>(Resource.Id.cb_note_ok);
            cmdOk.Click += CmdVoucherNoteOk_Click;

            // A missing extra gives an empty box.
            string _Detail = Intent.GetStringExtra("VoucherNote") ?? "";

            EditText _te_editTextFileName = FindViewById<EditText>(Resource.Id.te_note);
            _te_editTextFileName.Text = _Detail;

            _te_editTextFileName.SelectAll();

        }

        private void CmdVoucherNoteOk_Click(object sender, EventArgs e)
        {

            EditText _te_editTextNarration = FindViewById<EditText>(Resource.Id.te_note);

            // This intent only carries the result back to the caller through SetResult; nothing
            // starts it.
            var _voucher_data = new Intent(this, typeof(SalesActivity));

            _voucher_data.PutExtra("VoucherNote", _te_editTextNarration.Text.Trim());

            SetResult(Result.Ok, _voucher_data);

            Finish();

        }
    }
}
