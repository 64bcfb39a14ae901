/*
 * Lets the user pick, search for or clear a customer on a dialog-styled screen, then hands the
 * choice back to the activity that started it. OnCreate reads the current customer from the
 * launching intent, fills the list and wires the buttons. List taps, the search button and the
 * remove button all rewrite the same txt_customer_id view, whose Tag holds the id and whose Text
 * holds the name. OK returns those two values as extras, while Cancel returns no data.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using System;
using EBS_Standard_Library;
using Android.Support.V7.Widget;

namespace ObdeVel
{

    [Activity(Label ="Customer", Theme = "@android:style/Theme.Dialog")]

    public class CustomersActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Create your application here
            SetContentView(Resource.Layout.customer_form);

            // Set before any CustomerRecViewAdapter is constructed, so the static value already
            // points at this activity when the adapter is created.
            CustomerRecViewAdapter.MyParentContext = this;

            RecyclerView myRecyclerView;
            RecyclerView.LayoutManager MyLayoutManager;
            CustomerRecViewAdapter MAdapter;

            myRecyclerView = FindViewById<RecyclerView>(Resource.Id.CustomerRecView);
            MyLayoutManager = new GridLayoutManager(this, 1, GridLayoutManager.Vertical, false);
            myRecyclerView.SetLayoutManager(MyLayoutManager);
            // The first load passes an empty search string. The search button later swaps in a new
            // adapter built from the typed text.
            MAdapter = new CustomerRecViewAdapter("");
            myRecyclerView.SetAdapter(MAdapter);
            MAdapter.ItemClick += MAdapter_ItemClick;

            // Missing extras fall back to the no-customer state: an empty id and the display text
            // None. This is the same pair that the remove button and OK use.
            string customer_id = Intent.GetStringExtra("customer_id") ?? "";
            string customer_name = Intent.GetStringExtra("customer_name") ?? "None";

            TextView txt_customer_id = FindViewById<TextView>(Resource.Id.txt_customer_id);
            // The Tag carries the customer id and Text carries the name. An empty Tag is the
            // marker that OK and the remove button treat as no customer selected.
            txt_customer_id.Tag = customer_id;
            txt_customer_id.Text = customer_name;

            Button CmdOK = FindViewById<Button>(Resource.Id.CmdOK);
            Button CmdCancel = FindViewById<Button>(Resource.Id.CmdCancel);
            Button CmdRemovePromotion = FindViewById<Button>(Resource.Id.CmdRemovePromotion);
            Button CmdSearch_in_customer = FindViewById<Button>(Resource.Id.CmdSearch_in_customer);

            CmdOK.Click += CmdOK_Click;
            CmdCancel.Click += CmdCancel_Click;
            
            // The remove-promotion button is wired to the handler that clears the selected
            // customer.
            CmdRemovePromotion.Click += CmdRemoveCustomer_Click;
            CmdSearch_in_customer.Click += CmdSearch_in_customer_Click;
        }

        private void CmdSearch_in_customer_Click(object sender, EventArgs e)
        {
            TextView txt_search_customer = FindViewById<TextView>(Resource.Id.txt_search_customer);

            RecyclerView myRecyclerView;
            RecyclerView.LayoutManager MyLayoutManager;
            CustomerRecViewAdapter MAdapter;

            // A fresh layout manager and adapter replace the current ones. The click handler must
            // be attached again because it belonged to the discarded adapter.
            myRecyclerView = FindViewById<RecyclerView>(Resource.Id.CustomerRecView);
            MyLayoutManager = new GridLayoutManager(this, 1, GridLayoutManager.Vertical, false);
            myRecyclerView.SetLayoutManager(MyLayoutManager);
            MAdapter = new CustomerRecViewAdapter(txt_search_customer.Text);
            myRecyclerView.SetAdapter(MAdapter);
            MAdapter.ItemClick += MAdapter_ItemClick;
        }

        private void CmdRemoveCustomer_Click(object sender, EventArgs e)
        {
            TextView txt_customer_id = FindViewById<TextView>(Resource.Id.txt_customer_id);
            txt_customer_id.Tag = "";
            txt_customer_id.Text = "None";
        }

        private void CmdCancel_Click(object sender, EventArgs e)
        {
            this.SetResult(Result.Canceled);
            Finish();
        }

        private void CmdOK_Click(object sender, EventArgs e)
        {
            
            TextView txt_customer_id = FindViewById<TextView>(Resource.Id.txt_customer_id);
            Intent intent = new Intent(this, typeof(SalesActivity));
     
            // An empty Tag means no customer, which is sent as id "" and name "None". Otherwise
            // the tag id and shown name are returned.
            if(txt_customer_id.Tag.ToString() == "")
            {
                intent.PutExtra("customer_id", "");
                intent.PutExtra("customer_name", "None");
            }
            else
            {
                intent.PutExtra("customer_id", txt_customer_id.Tag.ToString());
                intent.PutExtra("customer_name", txt_customer_id.Text);
            }
            
            // The intent is handed back as the result rather than started. The caller reads its
            // extras in its activity-result callback.
            this.SetResult(Result.Ok, intent);

            Finish();
        }

        private void MAdapter_ItemClick(object sender, int e)
        {
            // The sender is cast to the chosen Customer. The int argument is not used here.
            Customer selected_customer = (Customer)sender;

            TextView txt_customer_id = FindViewById<TextView>(Resource.Id.txt_customer_id);
            txt_customer_id.Tag = selected_customer.customerid;
            txt_customer_id.Text = selected_customer.name;
        }
    }

}
