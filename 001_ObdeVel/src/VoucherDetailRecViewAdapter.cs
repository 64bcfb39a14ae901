/*
 * Fills RecyclerView rows from a list of SaleVoucherDetail. Each row shows the item name, the
 * quantity, a price line and the stored line amount. The price line can gain a discount suffix and
 * a tax suffix, depending on the Public_Variables settings. The view holder caches the four
 * TextViews and reports a tap by its position. The adapter turns that tap into ItemClick, with the
 * detail item as sender.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using EBS_Standard_Library;

namespace ObdeVel
{
    class VoucherDetailRecViewAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// This list is static, so every instance shares it, and building a new adapter replaces it
        /// for all of them. ItemCount and binding always read the latest list.
        /// </summary>
        public static List<SaleVoucherDetail> Item_List;

        public event EventHandler<int> ItemClick;

        public VoucherDetailRecViewAdapter(List<SaleVoucherDetail> data, string voucherid)
        {
            Item_List = data;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View row = LayoutInflater.From(parent.Context)
                                     .Inflate(Resource.Layout.Custom_SaleVoucherDetail_row, parent, false);

            VoucherDetailRecViewAdapterViewHolder vh = new VoucherDetailRecViewAdapterViewHolder(row, OnClick);
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            var holder = viewHolder as VoucherDetailRecViewAdapterViewHolder;

            holder.txt_itemname_VD.Text = Item_List[position].item_name; ;
            // Prefixed with "x "; with 0 quantity places, a qty of 3 shows as "x 3".
            holder.txt_qty_VD.Text = "x " + Item_List[position].qty.ToString("N" + Public_Variables.public_qty_dec_places.ToString());
            holder.txt_price_VD.Text = "Price : " + Item_List[position].price.ToString("N" + Public_Variables.public_price_dec_places.ToString()); ;

            // A discount shows only when this setting is on and the discount is above zero. Type
            // "p" adds a percentage and type "a" adds an amount in Ks; any other type adds
            // nothing. For example, price 1000 with 2 places and a "p" discount of 5 gives "Price
            // : 1,000.00 - 5.00% dis".
            if (Public_Variables.DiscountWithSalePrice_SPDIS)
            {
                if (Public_Variables.DiscoutTypeOption_DISTY == "p")
                {
                    if (Item_List[position].discount > 0)
                    {
                        holder.txt_price_VD.Text += " - " + Item_List[position].discount.ToString("N" + Public_Variables.public_discount_dec_places.ToString()) + "% dis";
                    }
                }
                else if (Public_Variables.DiscoutTypeOption_DISTY == "a")
                {
                    if (Item_List[position].discount  > 0)
                    {
                        holder.txt_price_VD.Text += " - " + Item_List[position].discount.ToString("N" + Public_Variables.public_discount_dec_places.ToString()) + "Ks dis";
                    }
                }
            } // Add Discount

            // Tax is checked apart from discount and goes after it, so a row can read "... - 5.00%
            // dis + 5.00% tax".
            if (Public_Variables.TaxWithSalePrice_SPTAX)
            {
                if (Item_List[position].tax  > 0)
                {
                    holder.txt_price_VD.Text += " + " + Item_List[position].tax.ToString("N" + Public_Variables.public_tax_dec_places.ToString()) + "% tax";
                }
            } // Add Tax

            // The stored line amount is shown as it is; the suffixes above are labels only and
            // change no number here.
            holder.txt_amount_VD.Text = Item_List[position].lineamount.ToString("N" + Public_Variables.public_price_dec_places.ToString());
        }

        public override int ItemCount
        {
            get { return Item_List.Count; }
        }

        /// <summary>
        /// Raises ItemClick only when something has subscribed, passing the clicked detail object
        /// and its position.
        /// </summary>
        void OnClick(int position)
        {
            if (ItemClick != null)
            {
                ItemClick(Item_List[position], position); //passing the whole data object and the position.
            }
        }

    }

    public class VoucherDetailRecViewAdapterViewHolder : RecyclerView.ViewHolder
    {
        public TextView txt_itemname_VD { get; private set; }
        public TextView txt_qty_VD { get; private set; }
        public TextView txt_price_VD { get; private set; }
        public TextView txt_amount_VD { get; private set; }

        public VoucherDetailRecViewAdapterViewHolder(View itemView, Action<int> listener)
            : base(itemView)
        {
            // Locate and cache view reference:
            txt_itemname_VD = itemView.FindViewById<TextView>(Resource.Id.itemname_in_Custom_SaleVoucherDetail_row);
            txt_qty_VD = base.ItemView.FindViewById<TextView>(Resource.Id.qty_in_Custom_SaleVoucherDetail_row);
            txt_price_VD = base.ItemView.FindViewById<TextView>(Resource.Id.price_in_Custom_SaleVoucherDetail_row);
            txt_amount_VD = itemView.FindViewById<TextView>(Resource.Id.amount_in_Custom_SaleVoucherDetail_row);
            // The position is read when the tap happens, not when the holder is created, so a
            // reused holder reports its current row.
            itemView.Click += (sender, e) => listener(base.Position);

        }

    }

}
