/*
 * Holds three parts of the app's item-browsing side. A reflection helper pulls the managed object
 * back out of a spinner's selected item. DownloadActivity loads, saves and tests the server host
 * name that Public_Variables shares with the item adapters. ItemsActivity shows price-type and
 * item-group spinners plus a search box, and lists the matching items. Every ItemsActivity search
 * runs through Item_Search, which shows a blocking loading dialog and builds the filtered adapter
 * on a pool thread. The dialog's dismiss handler then attaches that adapter to the list and
 * updates the count.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.Content;
using EBS_Standard_Library;
using System;
using System.Collections.Generic;
using System.Net;
using System.Json;
using Newtonsoft.Json;
using Android.Views;
using static Android.Views.View;
using Android.Views.InputMethods;
using System.IO;
using System.Threading;

namespace ObdeVel
{
    public static class JavaObject
    {
        /// <summary>
        /// Returns the object held in a public Instance property of the argument's runtime type. It
        /// returns null when the input is null, when there is no such property, or when the value
        /// is not a T. ItemsActivity uses this to get PriceType and ItemGroup back from
        /// Spinner.SelectedItem.
        /// </summary>
        public static T Cast<T>(this Java.Lang.Object obj) where T : class
        {
            if (obj == null)
            {
                return null;
            }

            var propertyInfo = obj.GetType().GetProperty("Instance");
            return propertyInfo == null ? null : propertyInfo.GetValue(obj, null) as T;
        }
    }

    [Activity(Label = "Connection to Server", Theme = "@android:style/Theme.Dialog", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class DownloadActivity : Activity
    {

        /// <summary>
        /// Folder for ServerComputerName.txt, the file that keeps the server host name between
        /// runs.
        /// </summary>
        string folder_path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);

        /// <summary>
        /// Empty override: the back key does nothing while this screen is shown.
        /// </summary>
        public override void OnBackPressed()
        {

        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.downloadactivity);

            // Keeps the soft keyboard closed when the screen opens.
            this.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);


            Button CmdTestConnection = FindViewById<Button>(Resource.Id.CmdTestConnection);
            CmdTestConnection.Click += CmdTestConnection_Click;

            Button CmdServerNameSave = FindViewById<Button>(Resource.Id.CmdServerNameSave);
            CmdServerNameSave.Click += CmdServerNameSave_Click;


            TextView txt_server_name = FindViewById<TextView>(Resource.Id.txt_server_name);

            string fLocation = folder_path;
            string fName = System.IO.Path.Combine(fLocation, "ServerComputerName.txt");

            // With no saved file, the box stays empty and the shared server name is left as it
            // was.
            if (File.Exists(fName))
            {

                //Load settings from file
                using (var streamReader = File.Open(fName, FileMode.Open, FileAccess.Read))
                using (var sr = new StreamReader(streamReader))
                {
                    //Read data
                    var settings = sr.ReadToEnd();
                    // Trim drops surrounding whitespace and line breaks so the name can go
                    // straight into a URL. The box and the shared Public_Variables value both get
                    // the same trimmed text.
                    txt_server_name.Text = settings.Trim();

                    Public_Variables.public_server_name = settings.Trim();
                    

                }
            }
        }

        private void CmdServerNameSave_Click(object sender, EventArgs e)
        {
            TextView txt_server_name = FindViewById<TextView>(Resource.Id.txt_server_name);

            string fLocation = folder_path;
            string fName = System.IO.Path.Combine(fLocation, "ServerComputerName.txt");
            // Deleting first means a shorter new name cannot leave trailing bytes of a longer old
            // one, since OpenOrCreate does not truncate an existing file. File.Delete does nothing
            // when the file is absent.
            System.IO.File.Delete(fName); 

            using (FileStream fs = File.Open(fName, FileMode.OpenOrCreate, FileAccess.Write))
            {
                using (StreamWriter wr = new StreamWriter(fs))
                {
                    wr.Write(txt_server_name.Text.Trim());
                    wr.Close();
                }
            }
            
            // The shared value is updated as well, so later requests use the new name without
            // rereading the file.
            Public_Variables.public_server_name = txt_server_name.Text.Trim();

        }

        private bool Test_Connection_To_Server()
        {
            TextView txt_server_name = FindViewById<TextView>(Resource.Id.txt_server_name);
            string url = "http://" + txt_server_name.Text.ToString().Trim() + ":7100/api/programoption";

            bool return_value = false;

            try
            {
                var http = (HttpWebRequest)WebRequest.Create(new Uri(url));
                http.ContentType = "application/json";
                http.Method = "GET";
                // GetResponse gives up after 5000 ms, so an unreachable host blocks this click for
                // only about five seconds.
                http.Timeout = 5000;

                using (WebResponse http_response = http.GetResponse())
                {
                    using (Stream http_stream = http_response.GetResponseStream())
                    {
                        // Getting a response stream counts as success, and the body is never read.
                        // A non-success HTTP status makes GetResponse throw, which lands in the
                        // catch.
                        return_value = true;
                    }

                }
            }
            catch
            {

                // Any exception, including a malformed URI built from a bad host name, is reported
                // as no connection.
                return_value = false;

            }
            
            return return_value;
        }

        private void CmdTestConnection_Click(object sender, EventArgs e)
        {
            bool b = this.Test_Connection_To_Server();

            if (b == true)
            {
                new AlertDialog.Builder(this)
                    .SetPositiveButton("OK", (c, ev) =>
                    {
                    })
                    .SetMessage("This android device can connect to server by using this address.")
                    .SetTitle("Connection Success")
                    .Show();

                // Returning here keeps the failure dialog from also being shown.
                return;
            }

            new AlertDialog.Builder(this)
                .SetPositiveButton("OK", (c, ev) =>
                {
                })
                .SetMessage("This android device can't connect to server")
                .SetTitle("No Connection")
                .Show();
        }

    }

    [Activity(Label = "ItemsActivity", Theme = "@android:style/Theme.NoTitleBar", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ItemsActivity : Activity
    {
        /// <summary>
        /// These hold the row ids last seen from each spinner. Starting at 0 means a spinner's
        /// first automatic selection of row 0 triggers no search, since OnCreate already runs one.
        /// </summary>
        int Last_GroupSpinner_ID = 0;
        int Last_PriceSipnner_Id = 0;

        RecyclerView myRecyclerView;
        RecyclerView.LayoutManager MyLayoutManager;
        /// <summary>
        /// This placeholder is built with skip true, so nothing is fetched at construction.
        /// Item_Search replaces it before the list is first attached.
        /// </summary>
        ItemsRecViewAdapter MAdapter = new ItemsRecViewAdapter(-1, -1, "", true);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Create your application here

            SetContentView(Resource.Layout.itemactivity_for_sale);

            Window.SetSoftInputMode(Android.Views.SoftInput.StateAlwaysHidden);

            this.myRecyclerView = FindViewById<RecyclerView>(Resource.Id.ItemRecycler);


            // Price types come without any priceid 0 entry (see Get_PriceTypes).
            PriceType[] pricetypes = Get_PriceTypes();
            Spinner PriceTypeSpinner = FindViewById<Spinner>(Resource.Id.PriceTypeSpinner);
            ArrayAdapter dataAdapter = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, pricetypes);
            PriceTypeSpinner.Adapter = dataAdapter;
            PriceTypeSpinner.ItemSelected += Spinner_ItemSelected;


            // The group list starts with a - All - entry of id -1, which the adapter treats as no
            // group filter.
            ItemGroup[] itemgroup = Get_ItemGroups();
            Spinner itemgroupspinner = FindViewById<Spinner>(Resource.Id.ItemGroupSpinner);
            ArrayAdapter dataAdapter2 = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, itemgroup);
            itemgroupspinner.Adapter = dataAdapter2;
            itemgroupspinner.ItemSelected += Spinner2_ItemSelected;
            

            Android.Widget.Toolbar toolbar = FindViewById<Android.Widget.Toolbar>(Resource.Id.SearchBoxToolBar);
            toolbar.Touch += Touch_outside_of_searchbox;

            EditText MySearch = FindViewById<EditText>(Resource.Id.SearchBox);
            MySearch.EditorAction += MySearch_EditorAction;

            myRecyclerView.ScrollChange += ItemRecycler_ScrollChange;

            Button CmdSearch = FindViewById<Button>(Resource.Id.CmdSearch);
            CmdSearch.Click += CmdSearch_Click;

         

            // The first load runs explicitly because the spinner callbacks ignore the initial row
            // 0.
            Item_Search();

        }

        private void Spinner2_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // For an ArrayAdapter, e.Id is the row position. The search runs only when the row
            // changes, e.g. from 0 to 2, and not when row 2 is picked again.
            if (e.Id != Last_GroupSpinner_ID)
            {
                Item_Search();
                Last_GroupSpinner_ID = (int)e.Id;
            }
        }

        private void Spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (e.Id != Last_PriceSipnner_Id)
            {
                Item_Search();
                Last_PriceSipnner_Id = (int)e.Id;
            }
        }

        private void MySearch_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Only exceptions thrown on this thread are caught here. The filtering itself runs
            // later on a pool thread.
            try
            {
                Item_Search();
                
            }
            catch
            {
                
            }
        }

        public override void OnBackPressed()
        {
            // Back opens MainActivity instead of finishing this screen, so this activity stays on
            // the back stack below it.
            Intent i = new Intent(this, typeof(MainActivity));
            this.StartActivity(i);
        }

        private void CmdSearch_Click(object sender, EventArgs e)
        {
            Item_Search();
        }

        private void ItemRecycler_ScrollChange(object sender, ScrollChangeEventArgs e)
        {

        }

        private void Hide_searchbox_foucs_and_keyboard()
        {
            EditText MySearch = FindViewById<EditText>(Resource.Id.SearchBox);
            // Hides the keyboard using the search box's window token. The box's focus is not
            // cleared here.
            InputMethodManager imm = (InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
            imm.HideSoftInputFromWindow(MySearch.WindowToken, HideSoftInputFlags.None);
        }

        private void Touch_outside_of_searchbox(object sender, TouchEventArgs e)
        {
            // Touches on the toolbar around the search box dismiss the keyboard.
            Hide_searchbox_foucs_and_keyboard();
        }

        private void Item_Search()
        {
            Hide_searchbox_foucs_and_keyboard();

            // A non-cancelable loading dialog whose dismissal is the signal that the new adapter
            // is ready.
            AlertDialog.Builder alert = new AlertDialog.Builder(this).SetView(Resource.Layout.loadingview).SetCancelable(false);
            AlertDialog dialog = alert.Create();
            dialog.DismissEvent += Dialog_DismissEvent;
            dialog.Show();

            // Filtering, and a server download when the shared item cache is empty, happen off the
            // UI thread.
            System.Threading.ThreadPool.QueueUserWorkItem(o =>
            {
                Spinner PriceTypeSpinner = FindViewById<Spinner>(Resource.Id.PriceTypeSpinner);

                PriceType selected_pricetype = new PriceType();

                // With nothing selected, the price id falls back to -1, which shows no prices.
                if (PriceTypeSpinner.SelectedItem == null)
                {
                    selected_pricetype.priceid = -1;
                    selected_pricetype.price_name = "";
                    selected_pricetype.show_in_pos = false;
                }
                else
                {
                    // SelectedItem is the Java wrapper around the array entry. Cast unwraps the
                    // PriceType inside it, or gives null if it cannot.
                    selected_pricetype = PriceTypeSpinner.SelectedItem.Cast<PriceType>();
                }



                Spinner ItemGroupSpinner = FindViewById<Spinner>(Resource.Id.ItemGroupSpinner);
                ItemGroup selected_itemgroup = new ItemGroup();

                if (ItemGroupSpinner.SelectedItem == null)
                {
                    selected_itemgroup.groupid = -1;
                    selected_itemgroup.group_name = "";
                }
                else
                {
                    selected_itemgroup = ItemGroupSpinner.SelectedItem.Cast<ItemGroup>();
                }



                EditText MySearch = FindViewById<EditText>(Resource.Id.SearchBox);

                int selected_priceid = -1;

                // Guards the Cast result: a null price type also means -1.
                if (selected_pricetype != null)
                {
                    selected_priceid = selected_pricetype.priceid;
                }

                // Building this adapter runs the filter and refills the shared static item list.
                // Assigning the field before the Dismiss posted below means the dismiss handler
                // picks up this adapter, not the previous one.
                MAdapter = new ItemsRecViewAdapter(selected_itemgroup.groupid, selected_priceid, MySearch.Text.Trim(),false);

                RunOnUiThread(() =>
                {
                    // Dismiss runs on the UI thread, which then raises Dialog_DismissEvent there.
                    dialog.Dismiss();
                });

            });
        }

        void Dialog_DismissEvent(object sender, EventArgs e)
        {
            // Runs on the UI thread after each search, attaching a new layout manager together
            // with the adapter Item_Search just built.
            MyLayoutManager = new GridLayoutManager(this, 1, GridLayoutManager.Vertical, false);
            myRecyclerView.SetLayoutManager(MyLayoutManager);
            myRecyclerView.SetAdapter(MAdapter);

            List<Item> filtered_list = MAdapter.filtered_items;
            TextView txt_count = FindViewById<TextView>(Resource.Id.txt_count);
            // The count is formatted with thousands grouping, e.g. 1234 items show as 1,234, with
            // the separator following the current culture.
            txt_count.Text = MAdapter.ItemCount.ToString("#,0");
        }


        /// <summary>
        /// Copies the shared group list into new objects behind a leading - All - entry of id -1,
        /// so shared index i lands at array index i + 1. An empty shared list gives just the All
        /// entry.
        /// </summary>
        internal static ItemGroup[] Get_ItemGroups()
        {
            List<ItemGroup> Public_ItemGroup = Public_Variables.public_itemgroup;

            ItemGroup[] ItemGroups = new ItemGroup[Public_ItemGroup.Count + 1];

            ItemGroups[0] = new ItemGroup();
            ItemGroups[0].groupid = -1;
            ItemGroups[0].group_name = "- All -";

            for (int i = 0; i < Public_ItemGroup.Count; i++)
            {
                ItemGroups[i + 1] = new ItemGroup();
                ItemGroups[i + 1].groupid = Public_ItemGroup[i].groupid;
                ItemGroups[i + 1].group_name = Public_ItemGroup[i].group_name;
            }

            return ItemGroups;

        }

        /// <summary>
        /// Keeps every price type except priceid 0, growing the array by one slot per kept entry.
        /// For example, ids 0, 1 and 2 give an array holding 1 and 2. Only the id and name are
        /// copied.
        /// </summary>
        internal static PriceType[] Get_PriceTypes()
        {
            List<PriceType> Public_PriceType = Public_Variables.public_pricetype;

            PriceType[] PriceTypes = new PriceType[0];

            for (int i = 0; i < Public_PriceType.Count; i++)
            {
                if (Public_PriceType[i].priceid != 0)
                {
                    Array.Resize(ref PriceTypes, PriceTypes.Length + 1);

                    PriceTypes[PriceTypes.Length - 1] = new PriceType();
                    PriceTypes[PriceTypes.Length - 1].priceid = Public_PriceType[i].priceid;
                    PriceTypes[PriceTypes.Length - 1].price_name = Public_PriceType[i].price_name;
                }

            }

            return PriceTypes;

        }

    }
}
