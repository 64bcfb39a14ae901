/*
 * A dialog-themed screen lets the user pick a sales person from a list, clear the pick, and hand
 * the choice back to the screen that opened it. The list comes from a shared cache or, when that
 * is empty, from a server request on a worker thread, so the adapter needs the activity in its
 * static context before it is built. A row tap raises ItemClick with the tapped SalePerson as
 * sender, and the activity copies that person's id into the selection TextView's Tag and the name
 * into its Text. OK returns that pair with Result.Ok, and Cancel returns Result.Canceled with no
 * data.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Content;
using Android.Views;
using Android.Content.PM;
using System.Net;
using System;
using System.IO;
using Newtonsoft.Json;
using System.Collections.Generic;
using EBS_Standard_Library;
using System.Json;
using Android.Support.V7.Widget;


namespace ObdeVel
{
    [Activity(Label = "Sale Person",Theme = "@android:style/Theme.Dialog")]
    public class SalePersonActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {


            base.OnCreate(savedInstanceState);
            this.SetContentView(Resource.Layout.SalePersons);

            // This is set before the adapter is built so that the static context refers to this
            // activity. A later instance overwrites it, and OnDestroy clears it.
            SalePersonRecViewAdapter.MyParentContext = this;

            RecyclerView mRecyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView_SalePerson);

            // One span, orientation 1 (vertical) and no reversed layout give a single-column list.
            RecyclerView.LayoutManager mLayoutManager = new GridLayoutManager(this, 1, 1, false);
            mRecyclerView.SetLayoutManager(mLayoutManager);
            SalePersonRecViewAdapter mAdapter = new SalePersonRecViewAdapter();
            mRecyclerView.SetAdapter(mAdapter);
            mAdapter.ItemClick += MAdapter_ItemClick;

            // Missing extras fall back to an empty id and the name "None", which is the same pair
            // the remove and OK handlers use to mean no sales person.
            string strSalePerson_ID = Intent.GetStringExtra("SalePerson_id") ?? "";
            string strSalePerson_Name= Intent.GetStringExtra("SalePerson_name") ?? "None";

            TextView txtSalePerson_ID = FindViewById<TextView>(Resource.Id.txtSelected_SalePerson);
            // The Tag holds the selected id and the Text holds the shown name, and every handler
            // below reads or writes them as a pair.
            txtSalePerson_ID.Tag = strSalePerson_ID;
            txtSalePerson_ID.Text = strSalePerson_Name;


            Button cmdOk = FindViewById<Button>(Resource.Id.cmdOk_in_SalePerson);
            cmdOk.Click += CmdOK_Click;


            Button cmdCancel = FindViewById<Button>(Resource.Id.cmdCancel_in_SalePerson);
            cmdCancel.Click += CmdCancel_Click;

            Button btnRemove = FindViewById<Button>(Resource.Id.cmdRemoveSalePerson);
            btnRemove.Click += CmdRemoveSalePerson_Click;
        }//<--OnCreate

        protected override void OnDestroy()
        {
            // The static context would otherwise keep this finished screen.
            SalePersonRecViewAdapter.MyParentContext = null;
            base.OnDestroy();
        }

        private void CmdRemoveSalePerson_Click(object sender, EventArgs e)
        {
            TextView txtSalePerson_ID = FindViewById<TextView>(Resource.Id.txtSelected_SalePerson);
            // This only resets the selection on screen; nothing goes back to the caller until OK
            // is pressed.
            txtSalePerson_ID.Tag = "";
            txtSalePerson_ID.Text = "None";
        }

        private void CmdCancel_Click(object sender, EventArgs e)
        {
            this.SetResult(Result.Canceled);
            Finish();
        }

        private void CmdOK_Click(object sender, EventArgs e)
        {
            TextView txtSalePerson = FindViewById<TextView>(Resource.Id.txtSelected_SalePerson);

            Intent _data = new Intent(this, typeof(SalesActivity));

            // The Tag alone decides the result, so an empty id always returns the name "None"
            // whatever the text shows.
            if (txtSalePerson.Tag.ToString() == "")
            {
                _data.PutExtra("SalePerson_id", "");
                _data.PutExtra("SalePerson_name", "None");
            }
            else
            {
                _data.PutExtra("SalePerson_id", txtSalePerson.Tag.ToString());
                _data.PutExtra("SalePerson_name", txtSalePerson.Text);
            }
           

            // The intent's target class starts nothing here; SetResult only passes its extras back
            // to the screen that started this one.
            this.SetResult(Result.Ok, _data);
            Finish();
        }

        private void MAdapter_ItemClick(object sender, int e)
        {
            // The adapter's OnClick raises the event with the SalePerson as sender and its
            // position as the argument, so this cast matches events from that adapter.
            SalePerson sper = (SalePerson)sender;

            TextView txtSalePerson_ID = FindViewById<TextView>(Resource.Id.txtSelected_SalePerson);
            txtSalePerson_ID.Tag = sper.salepersonid;
            txtSalePerson_ID.Text = sper.name;
        }
    }


    class SalePersonRecViewAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Because the list is static, every adapter instance shares it and each constructor
        /// replaces it.
        /// </summary>
        public static List<SalePerson> SalePerson_List;
        public static Context MyParentContext;
        public event EventHandler<int> ItemClick;

        public SalePersonRecViewAdapter()
        {
            // This gets either the cached list itself or an empty list, which the server's answer
            // replaces later.
            SalePerson_List = Get_SalePerson();
        }

        private List<SalePerson> Get_SalePerson()
        {
            List<SalePerson> aSalePerson = new List<SalePerson>();

            // A non-empty cache is used as it stands and the server is not called. An empty cache
            // causes a request, which blocks, so it runs off the UI thread and the rows are bound on
            // the parent screen when it answers; nothing here writes the result back to the cache.
            if (Public_Variables.public_salepersons.Count > 0)
            {
                aSalePerson = Public_Variables.public_salepersons;
            }
            else
            {
                var parent = (Activity)MyParentContext;
                System.Threading.ThreadPool.QueueUserWorkItem(o =>
                {
                    // The request goes to port 7100 on the configured server name.
                    var url = "http://" + Public_Variables.public_server_name + ":7100/api/saleperson";
                    HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(new System.Uri(url));
                    request.ContentType = "application/json";
                    request.Method = "GET";

                    using (WebResponse response = request.GetResponse())
                    {
                        using (Stream stream = response.GetResponseStream())
                        {
                            JsonValue jsonDoc = JsonValue.Load(stream);
                            // Any network or parse exception is not caught here, so it ends the app,
                            // as it did from OnCreate.
                            var answered = JsonConvert.DeserializeObject<List<SalePerson>>(jsonDoc.ToString().Trim());
                            parent.RunOnUiThread(() =>
                            {
                                // The list is swapped and NotifyDataSetChanged is called on the UI
                                // thread, so the RecyclerView reads ItemCount again and rebinds
                                // its rows.
                                SalePerson_List = answered;
                                NotifyDataSetChanged();
                            });
                        }
                    }
                });
            }
            return aSalePerson;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.SalePersonRowView, parent, false);

            SalePersonRecViewAdapterViewHolder mSalePersonRecViewViewHolder =
                    new SalePersonRecViewAdapterViewHolder(view, OnClick);
            return mSalePersonRecViewViewHolder;
        }

        /// <summary>
        /// When the cache was empty, this stays zero until the server answers.
        /// </summary>
        public override int ItemCount => SalePerson_List.Count;

        void OnClick(int position)
        {
            // The event is raised only when something has subscribed to it.
            if (ItemClick != null)
                ItemClick(SalePerson_List[position], position);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            // Holders come only from OnCreateViewHolder, so they are always of this type.
            var myViewHolder = viewHolder as SalePersonRecViewAdapterViewHolder;
            myViewHolder.txtSalePersonID.Text = SalePerson_List[position].salepersonid;
            myViewHolder.txtSalePersonName.Text = SalePerson_List[position].name;
        }
    }
}
