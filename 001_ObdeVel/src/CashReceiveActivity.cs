/*
 * Works out what the voucher still owes and keeps the discount percent, discount amount,
 * receivable and change or balance figures in step as the user types. The amount owed comes from
 * the voucher's lines, its voucher discount and its earlier receipts. Saving adds one CashReceive
 * to the voucher and posts it through SalesActivity.Save_Voucher. A plain save then opens
 * ReadyToPrintActivity. Save and print first opens PrintToServerPrinterActivity and, when that
 * screen reports OK, asks the server to print before moving on. balance is computed once in
 * OnCreate, and every later figure is derived from it.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using EBS_Standard_Library;

namespace ObdeVel
{
    /// <summary>
    /// Takes a payment for the voucher named by VoucherID: an optional discount, as percent or as
    /// amount, and the received amount; the receipt is added to the voucher and saved.
    /// </summary>
    [Activity(Label = "Cash Receive", Theme = "@android:style/Theme.NoTitleBar")]
    public class CashReceiveActivity : Activity
    {
        /// <summary>
        /// OnActivityResult checks for this code to know that the answer comes from the print
        /// screen.
        /// </summary>
        const int Print_Request = 1;

        SaleVoucher voucher;

        /// <summary>
        /// What is still owed before this receipt's discount.
        /// </summary>
        decimal balance;

        /// <summary>
        /// Percent and amount fill each other; the flag stops the one written from filling back.
        /// </summary>
        bool need_discount_calculate = true;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.CashReceive);

            voucher = SalesActivity.Load_Voucher(Intent.GetStringExtra("VoucherID"));

            decimal amount = voucher.voucherDetail.Sum(d => d.lineamount);
            balance = amount - voucher.discount_amount;
            // A null receipt array counts as no receipts. Each earlier receipt lowers what is owed
            // by its discount plus its net payment. For example, lines of 100 and 50 with a
            // voucher discount of 10 leave 140; a receipt with discount 5, receive 100 and change
            // 0 then leaves 35.
            foreach (var cash in voucher.cashReceive ?? new CashReceive[0])
            {
                balance -= cash.discount + cash.receive - cash.change_given;
            }

            FindViewById<TextView>(Resource.Id.txtSaleVoucherID).Text = voucher.voucherid;
            FindViewById<TextView>(Resource.Id.txtVoucherAmount).Text = Format(amount);

            EditText txtPercent = FindViewById<EditText>(Resource.Id.txtVoucherDisPercent);
            EditText txtDisAmount = FindViewById<EditText>(Resource.Id.txtVoucherDisAmount);
            // Turns a percent into an amount: a balance of 200 at 5 percent gives 200 / 100 * 5 =
            // 10.
            txtPercent.TextChanged += (s, e) => Fill_Discount(txtPercent, txtDisAmount, p => balance / 100 * p);
            // Turns an amount into a percent: 10 of 200 gives 5. A zero balance gives 0, because
            // decimal division by zero would throw.
            txtDisAmount.TextChanged += (s, e) => Fill_Discount(txtDisAmount, txtPercent, a => balance == 0 ? 0 : a / balance * 100);
            FindViewById<EditText>(Resource.Id.txtReceived).TextChanged += (s, e) => Show_Amounts();

            FindViewById<Button>(Resource.Id.cmdVoucherCashSave).Click += (s, e) => { if (Save()) Goto_ReadyToPrint(); };
            FindViewById<Button>(Resource.Id.cmdVoucherCashSaveAndPrint).Click += (s, e) =>
            {
                if (Save()) StartActivityForResult(new Intent(this, typeof(PrintToServerPrinterActivity)), Print_Request);
            };

            // With both boxes empty this first draw shows the receivable as the full balance and
            // labels the rest "Balance".
            Show_Amounts();
        }

        private void Fill_Discount(EditText typed, EditText other, Func<decimal, decimal> convert)
        {
            if (need_discount_calculate)
            {
                // Writing other.Text raises that box's TextChanged, which calls Fill_Discount
                // again. With the flag false, that inner call does nothing, so it cannot rewrite
                // the box the user is typing in.
                need_discount_calculate = false;
                // For example, 2 discount decimal places write 10 as "10.00".
                other.Text = convert(Read(typed)).ToString("N" + Public_Variables.public_discount_dec_places.ToString());
                need_discount_calculate = true;
                Show_Amounts();
            }
        }

        /// <summary>
        /// Shows the receivable and what the received amount leaves: the change when it covers the
        /// receivable, else the balance still owed.
        /// </summary>
        private void Show_Amounts()
        {
            // Only the amount box counts toward the receivable; the percent box only fills it.
            decimal receivable = balance - Read(FindViewById<EditText>(Resource.Id.txtVoucherDisAmount));
            decimal received = Read(FindViewById<EditText>(Resource.Id.txtReceived));

            FindViewById<TextView>(Resource.Id.txtVoucherReceivable).Text = Format(receivable);
            // If the receivable is 35, receiving 50 shows "Change" 15 and receiving 20 shows
            // "Balance" 15. Receiving exactly 35 shows "Change" 0.
            FindViewById<TextView>(Resource.Id.LabelforChange).Text = received >= receivable ? "Change" : "Balance";
            FindViewById<TextView>(Resource.Id.txtVoucherBalance).Text = Format(Math.Abs(received - receivable));
        }

        private bool Save()
        {
            decimal received;
            // Unlike Read, a received box that is empty or not a number stops the save instead of
            // counting as 0.
            if (!decimal.TryParse(FindViewById<EditText>(Resource.Id.txtReceived).Text.Trim(), out received))
            {
                new AlertDialog.Builder(this)
                .SetPositiveButton("OK", (sndr, args) => { })
                .SetMessage("Type the received amount first.")
                .SetTitle("Received Amount").Show();
                return false;
            }

            decimal discount = Read(FindViewById<EditText>(Resource.Id.txtVoucherDisAmount));
            // The change is what is received above balance minus discount, and never below 0. A
            // balance of 35, discount 5 and received 50 give 20; received 20 gives 0.
            var receipt = new CashReceive() { discount = discount, receive = received, change_given = Math.Max(received - (balance - discount), 0) };
            // The new receipt is added after the earlier ones, which are kept.
            voucher.cashReceive = (voucher.cashReceive ?? new CashReceive[0]).Append(receipt).ToArray();
            try
            {
                // The voucher is replaced by the server's copy. On an error the method returns
                // false, so neither button opens the next screen.
                voucher = SalesActivity.Save_Voucher(voucher);
            }
            catch (Exception ex)
            {
                new AlertDialog.Builder(this)
                .SetPositiveButton("OK", (sndr, args) => { })
                .SetMessage("The cash receipt could not be saved: " + ex.Message)
                .SetTitle("Save Fail").Show();
                return false;
            }
            return true;
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The server is asked to print only when the print screen returns Ok with a
            // print_status of "OK"; its print_paper value is sent along.
            if (requestCode == Print_Request && resultCode == Result.Ok && data.GetStringExtra("print_status") == "OK")
            {
                try
                {
                    SalesActivity.Call_Server("print", "POST", new { voucherid = voucher.voucherid, paper = data.GetStringExtra("print_paper") });
                }
                catch
                {
                    // A failed print request only shows a toast, and the flow still goes on.
                    Toast.MakeText(this, "The voucher could not be printed.", ToastLength.Long).Show();
                }
            }
            // ReadyToPrintActivity opens whatever the print screen answered, cancel included.
            Goto_ReadyToPrint();
        }

        private void Goto_ReadyToPrint()
        {
            Intent intent = new Intent(this, typeof(ReadyToPrintActivity));
            intent.PutExtra("VoucherID", voucher.voucherid);
            StartActivity(intent);
        }

        /// <summary>
        /// An empty box or text that is not a number gives 0, so an empty discount box means no
        /// discount.
        /// </summary>
        private static decimal Read(EditText box)
        {
            decimal value;
            return decimal.TryParse(box.Text.Trim(), out value) ? value : 0;
        }

        private static string Format(decimal value)
        {
            return value.ToString("N" + Public_Variables.public_price_dec_places.ToString());
        }
    }
}
