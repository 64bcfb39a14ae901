/*
 * Supplies the rows of ItemsActivity's item list. The constructor takes a group id, price id and
 * search text, filters the full item list once, and keeps the result in a static list that every
 * instance reads. Items come from the shared Public_Variables cache when it holds any, and
 * otherwise from a GET to the server's item endpoint. Binding fills a card with the line number,
 * name, unit, barcode, subgroup and price for the chosen price type. The view holder routes card
 * taps back to ItemClick with the row position.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using EBS_Standard_Library;
using System;
using System.Net;
using System.Json;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ObdeVel
{
    class ItemsRecViewAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Raised with this adapter as sender and the tapped row position as argument.
        /// </summary>
        public event EventHandler<int> ItemClick;
        

        /// <summary>
        /// A value of -1 means no group filter (for the group) and no price column (for the price).
        /// An empty search_value means no text filter.
        /// </summary>
        public int selected_groupid = -1;
        public int selected_priceid = -1;
        public string search_value = "";

        /// <summary>
        /// Static, so the latest non-skipped construction decides what every instance binds and
        /// counts. It is null until the first such construction.
        /// </summary>
        public static List<Item> Item_List = null;

        public ItemsRecViewAdapter(int groupid, int priceid, string search_, bool _skip)
        {
            // With _skip true nothing is fetched, and the static list keeps whatever an earlier
            // instance left, possibly null.
            if(_skip == false)
            {
                selected_groupid = groupid;
                selected_priceid = priceid;
                search_value = search_;

                // This can block on a network request, which is why ItemsActivity builds the
                // adapter off the UI thread.
                Item_List = Get_Items();
            }

        }

        private List<Item> Get_Items()
        {
            List<Item> All_Items = new List<Item>();
            List<Item> return_list;
            
            // The cache is used whenever it has any items. A downloaded list is not stored back
            // into it here.
            if(Public_Variables.public_items.Count > 0)
            {
                All_Items = Public_Variables.public_items;
            }
            else
            {
                // The host name is the value DownloadActivity saves, while port 7100 and the item
                // endpoint are fixed.
                string url = "http://" + Public_Variables.public_server_name + ":7100/api/item";

                var http = (HttpWebRequest)WebRequest.Create(new Uri(url));
                http.ContentType = "application/json";
                http.Method = "GET";

                using (WebResponse http_response = http.GetResponse())
                using (System.IO.Stream http_stream = http_response.GetResponseStream())
                {

                    JsonValue json = JsonValue.Load(http_stream);
                    // The body is parsed with System.Json, turned back into text, and deserialized
                    // with Json.NET into Item objects.
                    All_Items = JsonConvert.DeserializeObject<List<Item>>(json.ToString().Trim());

                }

            }
            

            return_list = new List<Item>();

            for (int i = 0; i < All_Items.Count; i++)
            {

                // Items with an empty barcode are never listed. The four checks below cover each
                // mix of group filter (-1 or not) and search text (empty or not).
                if (All_Items[i].product_barcode != "")
                {
                    if (selected_groupid == -1 && search_value == "")
                    {
                        return_list.Add(All_Items[i]);
                        continue;
                    }

                    // Search only: a case-sensitive substring match on name, barcode, or the
                    // subgroup name when the item has one. For example, ab matches abc but not
                    // ABC.
                    if (selected_groupid == -1 && search_value != "")
                    {

                        if (All_Items[i].itemSubGroup != null)
                        {
                            if (All_Items[i].item_name.Contains(search_value) || (All_Items[i].product_barcode.Contains(search_value)) || All_Items[i].itemSubGroup.subgroupname.Contains(search_value))
                            {
                                return_list.Add(All_Items[i]);
                            }
                        }
                        else
                        {
                            if (All_Items[i].item_name.Contains(search_value) || (All_Items[i].product_barcode.Contains(search_value)))
                            {
                                return_list.Add(All_Items[i]);
                            }
                        }

                        continue;
                    }

                    // Group only: items without a group are left out.
                    if (selected_groupid != -1 && search_value == "")
                    {
                        if ((All_Items[i].itemGroup != null) && (All_Items[i].itemGroup.groupid == selected_groupid))
                        {
                            return_list.Add(All_Items[i]);
                        }
                        continue;
                    }


                    // Group and search: the item must be in the group and match on name, barcode
                    // or subgroup name. Items without a group are never listed in this case.
                    if (selected_groupid != -1 && search_value != "")
                    {
                        if( All_Items[i].itemGroup != null && All_Items[i].itemSubGroup != null)
                        {
                            if ((All_Items[i].itemGroup.groupid == selected_groupid && All_Items[i].item_name.Contains(search_value)) ||
                            (All_Items[i].itemGroup.groupid == selected_groupid && All_Items[i].product_barcode.Contains(search_value)) ||
                            (All_Items[i].itemGroup.groupid == selected_groupid && All_Items[i].itemSubGroup.subgroupname.Contains(search_value)))
                            {
                                return_list.Add(All_Items[i]);
                            }

                        }
                        else if(All_Items[i].itemGroup != null && All_Items[i].itemSubGroup == null)
                        {
                            if ((All_Items[i].itemGroup.groupid == selected_groupid && All_Items[i].item_name.Contains(search_value)) ||
                            (All_Items[i].itemGroup.groupid == selected_groupid && All_Items[i].product_barcode.Contains(search_value)))
                            {
                                return_list.Add(All_Items[i]);
                            }
                        }
                        
                        continue;
                    }


                }

            }

            return return_list;
        }

        #region Override functions for the cards' view

        /// <summary>
        /// Inflates one ItemSearchUI card and gives its holder OnClick, so taps carry back the row
        /// position.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ItemSearchUI, parent, false);
            ItemsRecViewAdapterViewHolder vh = new ItemsRecViewAdapterViewHolder(itemView, OnClick);
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            var myHolder = viewHolder as ItemsRecViewAdapterViewHolder;

            // Line numbers are 1-based, e.g. position 0 shows 1.
            myHolder.txt_lno.Text = (position + 1).ToString();

            myHolder.txt_itemname.Text = Item_List[position].item_name;

            if (Item_List[position].unit == null)
            {
                myHolder.txt_unit.Text = "";
            }
            else
            {
                myHolder.txt_unit.Text = Item_List[position].unit;
            }

            myHolder.txt_barcode.Text = Item_List[position].product_barcode;

            if (Item_List[position].itemSubGroup == null)
            {
                myHolder.txt_subgroup.Text = "";
            }
            else
            {
                myHolder.txt_subgroup.Text = Item_List[position].itemSubGroup.subgroupname;
            }

            // The price stays blank unless a price type is chosen and the item has a price entry
            // with that id. The first matching entry wins.
            myHolder.txt_price.Text = "";
            if (selected_priceid != -1)
            {
                for (int i = 0; i < Item_List[position].itemPrices.Length; i++)
                {
                    if (Item_List[position].itemPrices[i].priceid == selected_priceid)
                    {
                        // Uses format N with the shared decimal count, e.g. 2 places turns 1234.5
                        // into 1,234.50 in a culture using commas.
                        myHolder.txt_price.Text = Item_List[position].itemPrices[i].price.ToString("N" + Public_Variables.public_price_dec_places.ToString());
                        break;
                    }
                }
            }

        }

        public override int ItemCount
        {
            get
            {
                // Returns zero while no non-skipped adapter has built the list yet.
                if (Item_List == null)
                {
                    return 0;
                }
                else
                {
                    return Item_List.Count;
                }
            }

        }


        #endregion

        /// <summary>
        /// Exposes the same static list the rows are bound from.
        /// </summary>
        public List<Item> filtered_items
        {
            get
            {
                return Item_List;
            }
        }
 

        void OnClick(int position)
        {
            if(ItemClick != null)
            { ItemClick(this, position); }

        }
        

    }

    public class ItemsRecViewAdapterViewHolder : RecyclerView.ViewHolder
    {
        public TextView txt_lno { get; private set; }
        public TextView txt_itemname { get; private set; }
        public TextView txt_unit { get; private set; }
        public TextView txt_barcode { get; private set; }
        public TextView txt_subgroup { get; private set; }
        public TextView txt_price { get; private set; }

        public ItemsRecViewAdapterViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            txt_lno = itemView.FindViewById<TextView>(Resource.Id.txt_lno);
            txt_itemname = itemView.FindViewById<TextView>(Resource.Id.txt_itemname);
            txt_unit = ItemView.FindViewById<TextView>(Resource.Id.txt_unit);
            txt_barcode = ItemView.FindViewById<TextView>(Resource.Id.txt_barcode);
            txt_subgroup = ItemView.FindViewById<TextView>(Resource.Id.txt_subgroup);
            txt_price = itemView.FindViewById<TextView>(Resource.Id.txt_price);

            // The position is read when the tap happens, so a recycled card reports its current
            // row.
            itemView.Click += (sender, e) => listener(base.Position);
        }
    }
}
