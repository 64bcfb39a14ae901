/*
 * Fetches one day's sale vouchers from a server and shows them in a RecyclerView, with figures for
 * each row and for the whole list. The constructor parses the date, fetches and filters the
 * vouchers into the static Voucher_List, and adds up list totals into the four Total_ fields while
 * it filters. The GrandTotal_ properties expose those totals. OnBindViewHolder works out each
 * row's figures again, in decimal, from the same list. ItemCount and OnClick also read that static
 * list, so every adapter instance shares it. A row click goes from the view holder's click handler
 * through OnClick to ItemClick.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Json;
using System.IO;
using System.Net;
using EBS_Standard_Library;
using System.Linq;
using Newtonsoft.Json;
using Android.Graphics;

namespace ObdeVel
{
    class VoucherListRecViewAdapter : RecyclerView.Adapter
    {
        public event EventHandler<int> ItemClick;

        /// <summary>
        /// Static, so every adapter instance shares it. A constructor call with _skip false
        /// replaces it, and one with _skip true leaves whatever an earlier instance stored.
        /// </summary>
        public static List<SaleVoucher> Voucher_List;

        private DateTime start_date;
        private string search_text = "";

        /// <summary>
        /// Running sums over the vouchers that Get_All_Sale_Vouchers keeps. They are never reset,
        /// and they stay zero when the constructor skips the fetch.
        /// </summary>
        private double Total_Amount = 0;
        private double Total_Dis = 0;
        private double Total_Received = 0;
        private double Total_Balance = 0;

        public VoucherListRecViewAdapter(string s_date, string search_value, bool _skip)
        {
            if (!_skip)
            {
                // DateTime.Parse uses the current culture and throws on text it cannot read. The
                // fetch runs synchronously, so the constructor blocks until the server answers or
                // GetResponse throws.
                start_date = DateTime.Parse(s_date);
                search_text = search_value;
                Voucher_List = Get_All_Sale_Vouchers();
            }
        }

        List<SaleVoucher> Get_All_Sale_Vouchers()
        {
            var cus = new List<SaleVoucher>();
            string _query_url;

            // The path holds the machine ID with an M prefix, then the year, month and day without
            // zero padding (month 3 and day 5 appear as 3/5, not 03/05), then the login ID.
            _query_url = "http://" + Public_Variables.public_server_name + ":7100/api/salevoucher/M" + Public_Variables.public_machineID + "/" + start_date.Year.ToString() + "/" + start_date.Month.ToString() + "/" +
                start_date.Day.ToString() + "/" + Public_Variables.public_currentLoginID;

            var req = (HttpWebRequest)HttpWebRequest.Create(new System.Uri(_query_url));
            req.ContentType = "application/json";
            req.Method = "GET";

            using (WebResponse response = req.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                // The stream is parsed into a JsonValue, then turned back into text so Newtonsoft
                // can deserialize it into the voucher list.
                JsonValue jsonDoc = JsonValue.Load(stream);
                cus = JsonConvert.DeserializeObject<List<SaleVoucher>>(jsonDoc.ToString().Trim());
            }

            var d_query_list = new List<SaleVoucher>();

            for (int m = 0; m < cus.Count; m++)
            {
                var is_add = false;

                if (search_text == "")
                {
                    // A voucher matches only if invdate equals start_date exactly, time of day
                    // included.
                    if (cus[m].invdate == start_date)
                    {
                        d_query_list.Add(cus[m]);
                        is_add = true;
                    }
                }
                else
                {
                    if (cus[m].customer != null)
                    {
                        // string.Contains is case-sensitive. A voucher matches if either its
                        // voucher ID or its customer name contains search_text. The branch below
                        // matches vouchers without a customer on the voucher ID alone.
                        if (cus[m].invdate == start_date && (cus[m].voucherid.Contains(search_text) || cus[m].customer.name.Contains(search_text)))
                        {
                            d_query_list.Add(cus[m]);
                            is_add = true;
                        }
                    }
                    else
                    {
                        if (cus[m].invdate == start_date && cus[m].voucherid.Contains(search_text))
                        {
                            d_query_list.Add(cus[m]);
                            is_add = true;
                        }
                    }
                }

                // Only vouchers kept by the filter feed the totals.
                if (is_add)
                {
                    for (int d = 0; d < cus[m].voucherDetail.Length; d++)
                    {
                        // Each line amount is rounded by formatting it with N and
                        // public_price_dec_places, then parsed back to double. At 2 places, 12.346
                        // becomes "12.35" and then 12.35. N may insert group separators, which
                        // double.Parse accepts under the same culture.
                        Total_Amount += double.Parse(cus[m].voucherDetail[d].lineamount.ToString("N" + Public_Variables.public_price_dec_places.ToString()));
                    }

                    // The voucher discount is added even when cashReceive is null.
                    Total_Dis += double.Parse(cus[m].discount_amount.ToString());

                    // The null check sits in the loop condition, so a null cashReceive just skips
                    // receipt discounts. The voucher-level discount above is parsed without
                    // rounding, while each receipt discount is rounded like the line amounts.
                    for(int c = 0; cus[m].cashReceive != null && c < cus[m].cashReceive.Length; c++)
                    {
                        Total_Dis += double.Parse(cus[m].cashReceive[c].discount.ToString("N" + Public_Variables.public_price_dec_places.ToString()));
                    }

                    

                    if (cus[m].cashReceive != null)
                    {
                        for (int c= 0; c < cus[m].cashReceive.Length; c++)
                        {
                            // Net received per receipt is receive minus change_given, rounded
                            // before it is added.
                            Total_Received += double.Parse((cus[m].cashReceive[c].receive - cus[m].cashReceive[c].change_given).ToString("N" + Public_Variables.public_price_dec_places.ToString()));
                        }
                    }
                      
                   

                    // Recomputed after each kept voucher from the running totals, so after the
                    // loop it equals amount minus discount minus net received across all kept
                    // vouchers.
                    Total_Balance = Total_Amount - Total_Dis - Total_Received;

                }
            }

            return d_query_list;

        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because RecyclerView attaches the row itself.
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.voucher_list_view, parent, false);
            // OnClick is handed to the holder so a click can be reported by position.
            var vh = new VoucherListRecViewAdapterViewHolder(itemView, OnClick);
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            var holder = viewHolder as VoucherListRecViewAdapterViewHolder;

            // One-based line number shown in the row.
            holder.txt_vl_lno.Text = (position + 1).ToString();

            holder.txt_vl_voucherid.Text = Voucher_List[position].voucherid;
            holder.txt_vl_date.Text = Voucher_List[position].invdate.ToShortDateString();

            if (Voucher_List[position].customer == null)
            {
                holder.txt_vl_customer.Text = "";
            }
            else
            {
                holder.txt_vl_customer.Text = Voucher_List[position].customer.name;
            }

            // Row figures are summed in decimal and rounded only when formatted, so they can
            // differ slightly from the rounded double totals.
            var grand_t = 0.0M;
            for (int i = 0; i < Voucher_List[position].voucherDetail.Length; i++)
            {
                grand_t += Voucher_List[position].voucherDetail[i].lineamount;
            }

            holder.txt_vl_amount.Text = grand_t.ToString("N" + Public_Variables.public_price_dec_places.ToString());

            var total_dis = 0.0M;
            var total_received = 0.0M;
            var change_given = 0.0M;

            total_dis += Voucher_List[position].discount_amount;

            if (Voucher_List[position].cashReceive != null)
            {
                for (int i = 0; i < Voucher_List[position].cashReceive.Length; i++)
                {
                    total_dis += Voucher_List[position].cashReceive[i].discount;
                    total_received += Voucher_List[position].cashReceive[i].receive;
                    change_given += Voucher_List[position].cashReceive[i].change_given;
                }
            }
            

            holder.txt_vl_discount.Text = (total_dis).ToString("N" + Public_Variables.public_price_dec_places.ToString());
            // A receive of 120 with change_given 25 shows as received 95. With an amount of 100
            // and a discount of 5, the balance is 100 - 5 - 120 + 25 = 0.
            holder.txt_vl_received.Text = (total_received-change_given).ToString("N" + Public_Variables.public_price_dec_places.ToString());
            holder.txt_vl_balance.Text = (grand_t - total_dis - total_received+change_given).ToString("N" + Public_Variables.public_price_dec_places.ToString());

            var is_not_locked = false;

            var _color = Color.Gray;

            // Locked vouchers are drawn gray and the others dark green. The color is applied to
            // all eight text views below.
            if (Voucher_List[position].svlock == true)
            {
                _color = Android.Graphics.Color.Gray;
                is_not_locked = false;
            }
            else
            {
                _color = Android.Graphics.Color.DarkGreen;
                is_not_locked = true;
            }

            holder.txt_vl_lno.SetTextColor(_color);
            holder.txt_vl_voucherid.SetTextColor(_color);
            holder.txt_vl_date.SetTextColor(_color);
            holder.txt_vl_customer.SetTextColor(_color);
            holder.txt_vl_amount.SetTextColor(_color);
            holder.txt_vl_discount.SetTextColor(_color);
            holder.txt_vl_received.SetTextColor(_color);
            holder.txt_vl_balance.SetTextColor(_color);

        }

        public override int ItemCount
        {
            // Counts the shared static list, not anything held by this instance.
            get { return Voucher_List.Count; }
        }

        public double GrandTotal_Amount
        {
            get { return Total_Amount; }
        }

        public double GrandTotal_Dis
        {
            get { return Total_Dis; }
        }

        public double GrandTotal_Received
        {
            get { return Total_Received; }
        }

        public double GrandTotal_Balance
        {
            get { return Total_Balance; }
        }

        /// <summary>
        /// ItemClick is raised with the clicked SaleVoucher as sender and its position as the
        /// argument. Nothing happens when there is no subscriber.
        /// </summary>
        void OnClick(int position)
        {
            if (ItemClick != null)
                ItemClick(Voucher_List[position], position);
        }

    }

    public class VoucherListRecViewAdapterViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// Handles to the row's text views. They are looked up once here so that binding does not
        /// search the layout again.
        /// </summary>
        public TextView txt_vl_lno { get; private set; }
        public TextView txt_vl_voucherid { get; private set; }
        public TextView txt_vl_date { get; private set; }
        public TextView txt_vl_customer { get; private set; }
        public TextView txt_vl_amount { get; private set; }
        public TextView txt_vl_discount { get; private set; }
        public TextView txt_vl_received { get; private set; }
        public TextView txt_vl_balance { get; private set; }

        public VoucherListRecViewAdapterViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            txt_vl_lno = ItemView.FindViewById<TextView>(Resource.Id.txt_vl_lno);
            txt_vl_voucherid = ItemView.FindViewById<TextView>(Resource.Id.txt_vl_voucherid);
            txt_vl_date = ItemView.FindViewById<TextView>(Resource.Id.txt_vl_date);
            txt_vl_customer = ItemView.FindViewById<TextView>(Resource.Id.txt_vl_customer);
            txt_vl_amount = ItemView.FindViewById<TextView>(Resource.Id.txt_vl_amount);
            txt_vl_discount = ItemView.FindViewById<TextView>(Resource.Id.txt_vl_discount);
            txt_vl_received = ItemView.FindViewById<TextView>(Resource.Id.txt_vl_received);
            txt_vl_balance = ItemView.FindViewById<TextView>(Resource.Id.txt_vl_balance);

            // Detect user clicks on the item view and report which item
            // was clicked (by layout position) to the listener
            ItemView.Click += (sender, e) => listener(base.Position);
        }
    }
}
