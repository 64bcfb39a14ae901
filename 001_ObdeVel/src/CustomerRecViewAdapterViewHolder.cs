/*
 * Finds a customer row's two TextViews once, when the row is created, and passes each click on the
 * row to the adapter's listener. It passes the position the holder has at the moment of the click,
 * so a recycled row reports the customer it now shows.
 */
using System;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;

namespace ObdeVel
{
    /// <summary>
    /// Holds one customer row's TextViews.
    /// </summary>
    public class CustomerRecViewAdapterViewHolder : RecyclerView.ViewHolder
    {
        public TextView txtCustomerID { get; private set; }
        public TextView txtCustomerName { get; private set; }

        public CustomerRecViewAdapterViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            txtCustomerID = itemView.FindViewById<TextView>(Resource.Id.txtCustomer_CusID);
            txtCustomerName = itemView.FindViewById<TextView>(Resource.Id.txtCustomer_CusName);
            itemView.Click += (sender, e) => listener(base.Position);
        }
    }
}
