/*
 * Filters the downloaded customers by the search text into a list that the RecyclerView shows, one
 * row per customer. Each row's holder reports a click by its position, and OnClick turns that
 * position into ItemClick with the Customer as the sender.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using EBS_Standard_Library;

namespace ObdeVel
{
    /// <summary>
    /// Lists the downloaded customers whose id or name contains the search text, and raises
    /// ItemClick with the Customer as the sender.
    /// </summary>
    class CustomerRecViewAdapter : RecyclerView.Adapter
    {
        public static List<Customer> Customer_List;
        public static Context MyParentContext;
        public event EventHandler<int> ItemClick;

        public CustomerRecViewAdapter(string search_value)
        {
            // Contains is case-sensitive, and an empty search keeps every customer. Customer_List
            // is static, so each new adapter replaces the list that every instance reads.
            Customer_List = Public_Variables.public_customers.FindAll(c => c.customerid.Contains(search_value) || c.name.Contains(search_value));
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.CustomerRowView, parent, false);
            return new CustomerRecViewAdapterViewHolder(view, OnClick);
        }

        public override int ItemCount => Customer_List.Count;

        void OnClick(int position)
        {
            // Nothing happens when no handler is attached.
            if (ItemClick != null)
                ItemClick(Customer_List[position], position);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            var myViewHolder = viewHolder as CustomerRecViewAdapterViewHolder;
            myViewHolder.txtCustomerID.Text = Customer_List[position].customerid;
            myViewHolder.txtCustomerName.Text = Customer_List[position].name;
        }
    }
}
