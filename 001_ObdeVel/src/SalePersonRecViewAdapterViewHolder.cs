/*
 * Holds the two text views of one sale-person row in a RecyclerView and passes each tap on the row
 * to a callback as the row's position.
 */
using System;

using Android.Views;
using Android.Support.V7.Widget;
using Android.Widget;

namespace ObdeVel
{
    public class SalePersonRecViewAdapterViewHolder : RecyclerView.ViewHolder
    {
        public TextView txtSalePersonID { get; private set; }
        public TextView txtSalePersonName { get; private set; }

        public SalePersonRecViewAdapterViewHolder(View itemView, Action<int> listener) :base(itemView)
        {

            txtSalePersonID = itemView.FindViewById<TextView>(Resource.Id.txtSalePersonID);
            txtSalePersonName = ItemView.FindViewById<TextView>(Resource.Id.txtSalePersonName);

            // Position is read when the tap happens, so a recycled holder reports its current row.
            itemView.Click += (sender, e) => listener(base.Position);
        }
    }
}
