/*
 * Builds a new sale voucher or edits an existing one. The working lines list is shown by the line
 * adapter, and Show_Voucher redraws the screen after every change. Tapping an item adds a line.
 * Tapping a line, or the customer, sale person or note panel, opens another screen, and
 * OnActivityResult writes that screen's answer back into voucher or lines. Save copies the lines
 * into voucher, posts it, and sends the id the server returns to CashReceiveActivity. The static
 * Load_Voucher, Save_Voucher and Call_Server are also used by CashReceiveActivity, and each makes
 * a blocking HTTP call on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using EBS_Standard_Library;
using Newtonsoft.Json;

namespace ObdeVel
{
    /// <summary>
    /// The sale screen: a new voucher when VoucherID is missing or empty, else that voucher as the
    /// server holds it. Save posts the voucher and opens the cash receive screen.
    /// </summary>
    [Activity(Label = "Sale", Theme = "@android:style/Theme.NoTitleBar")]
    public class SalesActivity : Activity
    {
        /// <summary>
        /// Each request code tells OnActivityResult which screen is answering, so the codes must
        /// stay distinct.
        /// </summary>
        const int Customer_Request = 1;
        const int SalePerson_Request = 2;
        const int Note_Request = 3;
        const int EditItem_Request = 4;

        SaleVoucher voucher;
        /// <summary>
        /// This is the working copy of the voucher's lines. voucher.voucherDetail is set from it
        /// only when saving.
        /// </summary>
        List<SaleVoucherDetail> lines;
        VoucherDetailRecViewAdapter lines_adapter;

        /// <summary>
        /// This starts MainActivity without calling the base, so this screen is not finished.
        /// </summary>
        public override void OnBackPressed()
        {
            Intent i = new Intent(this, typeof(MainActivity));
            this.StartActivity(i);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Sales);

            // A missing extra becomes "", so a missing id and an empty id both start a new
            // voucher.
            string voucherid = Intent.GetStringExtra("VoucherID") ?? "";
            // A new voucher starts with an empty id and an empty note. Its customer and sale
            // person stay null, and Show_Voucher shows them as "None".
            voucher = voucherid == "" ? new SaleVoucher() { voucherid = "", note = "" } : Load_Voucher(voucherid);
            // A voucher with no detail array starts with an empty list.
            lines = new List<SaleVoucherDetail>(voucher.voucherDetail ?? new SaleVoucherDetail[0]);

            Spinner PriceTypeSpinner = FindViewById<Spinner>(Resource.Id.PriceSpinnerInSale);
            PriceTypeSpinner.Adapter = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, ItemsActivity.Get_PriceTypes());
            PriceTypeSpinner.ItemSelected += (s, e) => Item_Search();

            Spinner ItemGroupSpinner = FindViewById<Spinner>(Resource.Id.GroupSpinnerInSale);
            ItemGroupSpinner.Adapter = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, ItemsActivity.Get_ItemGroups());
            ItemGroupSpinner.ItemSelected += (s, e) => Item_Search();

            FindViewById<EditText>(Resource.Id.txtSearch_in_sale).EditorAction += (s, e) => Item_Search();
            FindViewById<Button>(Resource.Id.cmdSearch_in_sale).Click += (s, e) => Item_Search();

            RecyclerView lines_view = FindViewById<RecyclerView>(Resource.Id.recycler_view_for_VD);
            lines_view.SetLayoutManager(new GridLayoutManager(this, 1, GridLayoutManager.Vertical, false));
            // The adapter is given lines itself, and Show_Voucher calls NotifyDataSetChanged after
            // every change to it.
            lines_adapter = new VoucherDetailRecViewAdapter(lines, voucher.voucherid);
            lines_adapter.ItemClick += Line_Click;
            lines_view.SetAdapter(lines_adapter);

            LinearLayout Customer_Layout = FindViewById<LinearLayout>(Resource.Id.Customer_Layout_in_Sale);
            // The customer and sale person panels are hidden unless their options are on.
            Customer_Layout.Visibility = Public_Variables.Customer_SACUS ? ViewStates.Visible : ViewStates.Gone;
            Customer_Layout.Click += Customer_Click;

            LinearLayout SalePerson_Layout = FindViewById<LinearLayout>(Resource.Id.SalePerson_Layout_in_Sale);
            SalePerson_Layout.Visibility = Public_Variables.SalePerson_SAPER ? ViewStates.Visible : ViewStates.Gone;
            SalePerson_Layout.Click += SalePerson_Click;

            FindViewById<LinearLayout>(Resource.Id.Note_Layout_in_Sale).Click += Note_Click;
            FindViewById<LinearLayout>(Resource.Id.SaveLayout).Click += Save_Click;

            // Fills the item list for the first time and then the voucher's texts and totals.
            Item_Search();
            Show_Voucher();
        }

        private void Item_Search()
        {
            PriceType selected_pricetype = FindViewById<Spinner>(Resource.Id.PriceSpinnerInSale).SelectedItem.Cast<PriceType>();
            ItemGroup selected_itemgroup = FindViewById<Spinner>(Resource.Id.GroupSpinnerInSale).SelectedItem.Cast<ItemGroup>();
            EditText MySearch = FindViewById<EditText>(Resource.Id.txtSearch_in_sale);

            // A group or price type that is not selected is passed as -1. Each search makes a new
            // adapter, replacing the old one, and attaches Item_Click to it.
            var items_adapter = new ItemsRecViewAdapter_for_Sale(selected_itemgroup == null ? -1 : selected_itemgroup.groupid,
                selected_pricetype == null ? -1 : selected_pricetype.priceid, MySearch.Text.Trim(), false);
            items_adapter.ItemClick += Item_Click;

            RecyclerView items_view = FindViewById<RecyclerView>(Resource.Id.recycler_view_for_sale);
            items_view.SetLayoutManager(new GridLayoutManager(this, 1, GridLayoutManager.Vertical, false));
            items_view.SetAdapter(items_adapter);
        }

        /// <summary>
        /// A tapped item becomes a new line of one at the price of the chosen price type, 0 when
        /// the item has no such price.
        /// </summary>
        private void Item_Click(object sender, int e)
        {
            Item item = (Item)sender;
            PriceType selected_pricetype = FindViewById<Spinner>(Resource.Id.PriceSpinnerInSale).SelectedItem.Cast<PriceType>();
            // If price type 2 is chosen and the item has prices {1: 10, 2: 12}, the line gets
            // price 12 and a lineamount of 1 * 12 = 12. With no match, or no prices at all, the
            // price is 0.
            ItemPrice price = selected_pricetype == null || item.itemPrices == null ? null
                : item.itemPrices.FirstOrDefault(p => p.priceid == selected_pricetype.priceid);

            var line = new SaleVoucherDetail() { itemid = item.itemid, item_name = item.item_name, qty = 1, price = price == null ? 0 : price.price, discount = 0, tax = 0 };
            line.lineamount = line.qty * line.price;
            lines.Add(line);
            Show_Voucher();
        }

        private void Line_Click(object sender, int e)
        {
            var line = (SaleVoucherDetail)sender;
            Intent edit = new Intent(this, typeof(VoucherDetail_EditItemActivity));
            edit.PutExtra("sale_itemid", line.itemid);
            edit.PutExtra("sale_itemname", line.item_name);
            edit.PutExtra("sale_qty", line.qty.ToString());
            edit.PutExtra("sale_price", line.price.ToString());
            edit.PutExtra("sale_discount", line.discount.ToString());
            edit.PutExtra("sale_tax", line.tax.ToString());
            // clicked_index is the line's position, and the edit screen must send it back so the
            // answer reaches the same line.
            edit.PutExtra("clicked_index", e.ToString());
            StartActivityForResult(edit, EditItem_Request);
        }

        private void Customer_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(CustomersActivity));
            intent.PutExtra("customer_id", voucher.customer == null ? "" : voucher.customer.customerid);
            intent.PutExtra("customer_name", voucher.customer == null ? "None" : voucher.customer.name);
            StartActivityForResult(intent, Customer_Request);
        }

        private void SalePerson_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(SalePersonActivity));
            intent.PutExtra("SalePerson_id", voucher.saleperson == null ? "" : voucher.saleperson.salepersonid);
            intent.PutExtra("SalePerson_name", voucher.saleperson == null ? "None" : voucher.saleperson.name);
            StartActivityForResult(intent, SalePerson_Request);
        }

        private void Note_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(VoucherNoteActivity));
            intent.PutExtra("VoucherNote", voucher.note);
            StartActivityForResult(intent, Note_Request);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancel, or an answer with no data, leaves the voucher as it was and does not
            // redraw.
            if (resultCode != Result.Ok || data == null)
            {
                return;
            }

            if (requestCode == Customer_Request)
            {
                string id = data.GetStringExtra("customer_id") ?? "";
                // An empty id clears the customer; the name is taken as returned.
                voucher.customer = id == "" ? null : new Customer() { customerid = id, name = data.GetStringExtra("customer_name") };
            }
            else if (requestCode == SalePerson_Request)
            {
                string id = data.GetStringExtra("SalePerson_id") ?? "";
                voucher.saleperson = id == "" ? null : new SalePerson() { salepersonid = id, name = data.GetStringExtra("SalePerson_name") };
            }
            else if (requestCode == Note_Request)
            {
                voucher.note = data.GetStringExtra("VoucherNote") ?? "";
            }
            else if (requestCode == EditItem_Request)
            {
                // Only qty and lineamount come back from the edit screen. The line's price,
                // discount and tax keep their values. For example, "3" and "36" give qty 3 and
                // lineamount 36.
                var line = lines[int.Parse(data.GetStringExtra("clicked_index"))];
                // The edit screen takes a box that does not read as a number, such as an empty one, as 0.
                decimal qty, amount;
                line.qty = decimal.TryParse(data.GetStringExtra("sale_qty"), out qty) ? qty : 0;
                line.lineamount = decimal.TryParse(data.GetStringExtra("sale_total_amount"), out amount) ? amount : 0;
            }
            Show_Voucher();
        }

        /// <summary>
        /// Redraws the lines, the customer, sale person, note and id, and the two totals.
        /// </summary>
        private void Show_Voucher()
        {
            // Lines may have been added or edited anywhere in the list, so every row is redrawn.
            lines_adapter.NotifyDataSetChanged();

            FindViewById<TextView>(Resource.Id.txtSaleVoucherID).Text = voucher.voucherid;
            FindViewById<TextView>(Resource.Id.txtCustomer_in_sale).Text = voucher.customer == null ? "None" : voucher.customer.name;
            FindViewById<TextView>(Resource.Id.txtSalePerson_in_sale).Text = voucher.saleperson == null ? "None" : voucher.saleperson.name;
            FindViewById<TextView>(Resource.Id.txtNote_in_sale).Text = voucher.note;
            // The totals are sums over lines. For example, quantities 1 and 2.5 with 2 quantity
            // decimal places show "3.50".
            FindViewById<TextView>(Resource.Id.txtTotalQty_in_sale).Text = lines.Sum(l => l.qty).ToString("N" + Public_Variables.public_qty_dec_places.ToString());
            FindViewById<TextView>(Resource.Id.txtTotalAmount_in_sale).Text = lines.Sum(l => l.lineamount).ToString("N" + Public_Variables.public_price_dec_places.ToString());
        }

        private void Save_Click(object sender, EventArgs e)
        {
            // A voucher with no lines is never posted.
            if (lines.Count == 0)
            {
                new AlertDialog.Builder(this)
                .SetPositiveButton("OK", (sndr, args) => { })
                .SetMessage("There is no item in this voucher, nothing is saved.")
                .SetTitle("Empty Voucher").Show();
                return;
            }

            // The counter is "M" followed by the machine id, so machine 3 gives "M3".
            voucher.counter = "M" + Public_Variables.public_machineID;
            voucher.loginid = Public_Variables.public_currentLoginID;
            voucher.voucherDetail = lines.ToArray();
            try
            {
                // The server's answer replaces the voucher, which gives a new voucher its id. On
                // an error, voucher keeps the counter, login and detail values that were already
                // set above.
                voucher = Save_Voucher(voucher);
            }
            catch (Exception ex)
            {
                new AlertDialog.Builder(this)
                .SetPositiveButton("OK", (sndr, args) => { })
                .SetMessage("The voucher could not be saved: " + ex.Message)
                .SetTitle("Save Fail").Show();
                return;
            }

            // CashReceiveActivity loads the voucher again by this id.
            Intent cash = new Intent(this, typeof(CashReceiveActivity));
            cash.PutExtra("VoucherID", voucher.voucherid);
            StartActivity(cash);
        }

        internal static SaleVoucher Load_Voucher(string voucherid)
        {
            // Sends a GET to salevoucher/ followed by the id. Any network or HTTP error from
            // Call_Server reaches the caller as an exception.
            return JsonConvert.DeserializeObject<SaleVoucher>(Call_Server("salevoucher/" + voucherid, "GET", null));
        }

        internal static SaleVoucher Save_Voucher(SaleVoucher voucher)
        {
            // Posts the whole voucher and reads the saved voucher back from the answer.
            return JsonConvert.DeserializeObject<SaleVoucher>(Call_Server("salevoucher", "POST", voucher));
        }

        /// <summary>
        /// Sends body, when given, as JSON to the server's api and gives back the answer's text.
        /// </summary>
        internal static string Call_Server(string api, string method, object body)
        {
            var http = (HttpWebRequest)WebRequest.Create(new Uri("http://" + Public_Variables.public_server_name + ":7100/api/" + api));
            http.ContentType = "application/json";
            http.Method = method;
            // GET calls pass null, so nothing is written. Disposing the writer closes the request
            // stream before GetResponse runs.
            if (body != null)
            {
                using (var writer = new StreamWriter(http.GetRequestStream()))
                {
                    writer.Write(JsonConvert.SerializeObject(body));
                }
            }
            // GetResponse throws a WebException for an error status. Save_Click and
            // CashReceiveActivity show that exception's message in a dialog.
            using (WebResponse http_response = http.GetResponse())
            using (var reader = new StreamReader(http_response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
