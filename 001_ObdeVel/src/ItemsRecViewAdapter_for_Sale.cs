/*
 * A variant of the item-list adapter for sale screens. It uses the same constructor parameters,
 * cache-or-server loading and group/search filtering as ItemsRecViewAdapter, but has its own
 * static list, a narrower text search and a compact card. Each card shows the name, the bracketed
 * unit with the chosen price appended, and the barcode. Taps raise ItemClick with the tapped Item
 * itself as sender plus its position, so a listener gets the item without looking it up.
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
using System.Collections.Generic;

namespace ObdeVel
{
    class ItemsRecViewAdapter_for_Sale : RecyclerView.Adapter
    {
        /// <summary>
        /// The sender is the tapped Item, not the adapter.
        /// </summary>
        public event EventHandler<int> ItemClick;


        public int selected_groupid = -1;
        public int selected_priceid = -1;
        public string search_value = "";

        /// <summary>
        /// Static and separate from ItemsRecViewAdapter.Item_List. The latest non-skipped
        /// construction sets it for every instance of this class.
        /// </summary>
        public static List<Item> Item_List = null;

        public ItemsRecViewAdapter_for_Sale(int groupid, int priceid, string search_, bool _skip)
        {
            // With _skip true, no fetch happens and the static list is left untouched.
            if (_skip == false)
            {
                selected_groupid = groupid;
                selected_priceid = priceid;
                search_value = search_;

                Item_List = Get_Items();
            }

        }

        private List<Item> Get_Items()
        {
            List<Item> All_Items = new List<Item>();
            List<Item> return_list;

            // Uses the shared cache when it is non-empty. Otherwise it downloads from the item
            // endpoint on port 7100, without storing the result in the cache.
            if (Public_Variables.public_items.Count > 0)
            {
                All_Items = Public_Variables.public_items;
            }
            else
            {
                string url = "http://" + Public_Variables.public_server_name + ":7100/api/item";

                var http = (HttpWebRequest)WebRequest.Create(new Uri(url));
                http.ContentType = "application/json";
                http.Method = "GET";

                using (WebResponse http_response = http.GetResponse())
                using (System.IO.Stream http_stream = http_response.GetResponseStream())
                {

                    JsonValue json = JsonValue.Load(http_stream);
                    // The body is parsed with System.Json, then turned back into text for Json.NET
                    // to build the Item list.
                    All_Items = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Item>>(json.ToString().Trim());

                }

            }


            return_list = new List<Item>();

            for (int i = 0; i < All_Items.Count; i++)
            {

                // Items with an empty barcode are skipped. The branches split on group filter (-1
                // or not) and search text (empty or not).
                if (All_Items[i].product_barcode != "")
                {
                    if (selected_groupid == -1 && search_value == "")
                    {
                        return_list.Add(All_Items[i]);
                        continue;
                    }

                    // Search without a group matches name or barcode only, as a case-sensitive
                    // substring. Subgroup names are not searched here.
                    if (selected_groupid == -1 && search_value != "")
                    {
                        if (All_Items[i].item_name.Contains(search_value) || (All_Items[i].product_barcode.Contains(search_value)))
                        {
                            return_list.Add(All_Items[i]);
                        }
                        continue;
                    }

                    if (selected_groupid != -1 && search_value == "")
                    {
                        if ((All_Items[i].itemGroup != null) && (All_Items[i].itemGroup.groupid == selected_groupid))
                        {
                            return_list.Add(All_Items[i]);
                        }
                        continue;
                    }


                    if (selected_groupid != -1 && search_value != "")
                    {
                        // Group and search: items without a group are excluded. No subgroup is
                        // needed because it is not searched.
                        if (All_Items[i].itemGroup != null)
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

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ItemSearchUI_for_Sale, parent, false);
            ItemsRecViewAdapter_for_SaleViewHolder vh = new ItemsRecViewAdapter_for_SaleViewHolder(itemView, OnClick);
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            var myHolder = viewHolder as ItemsRecViewAdapter_for_SaleViewHolder;
            
            myHolder.txt_itemname_for_sale.Text = Item_List[position].item_name;

            // Unit text rules: null shows -, blank shows nothing, and anything else is bracketed,
            // e.g. kg becomes (kg).
            if (Item_List[position].unit == null)
            {
                myHolder.txt_unit_for_sale.Text = "-";
            }
            else if (Item_List[position].unit.ToString().Trim() == "")
            {
                myHolder.txt_unit_for_sale.Text = "";
            }
            else
            {
                myHolder.txt_unit_for_sale.Text = "(" + Item_List[position].unit + ")";
            }

            // With a chosen price type, the first matching price is appended to the unit text. For
            // example, unit kg, price 12.5 and 2 decimal places give (kg)  Price : 12.50.
            if (selected_priceid != -1)
            {
                for (int i = 0; i < Item_List[position].itemPrices.Length; i++)
                {
                    if (Item_List[position].itemPrices[i].priceid == selected_priceid)
                    {
                        myHolder.txt_unit_for_sale.Text = myHolder.txt_unit_for_sale.Text + "  Price : " + Item_List[position].itemPrices[i].price.ToString("N" + Public_Variables.public_price_dec_places.ToString());
                        break;
                    }
                }
            }

            myHolder.txt_barcode_for_sale.Text = Item_List[position].product_barcode;

        }

        public override int ItemCount
        {
            // The count of the static list filled by the last non-skipped construction.
            get { return Item_List.Count; }
        }

  
        #endregion


        public List<Item> filtered_items
        {
            get
            {
                return Item_List;
            }
        }
 

        void OnClick(int position)
        {
            // The item is looked up from the static list at tap time, so it reflects the list as
            // it stands then.
            if(ItemClick != null)
            { ItemClick(Item_List[position], position); }

        }
        

    }

    public class ItemsRecViewAdapter_for_SaleViewHolder : RecyclerView.ViewHolder
    {
        public TextView txt_itemname_for_sale { get; private set; }
        public TextView txt_unit_for_sale { get; private set; }
        public TextView txt_barcode_for_sale { get; private set; }
        public ItemsRecViewAdapter_for_SaleViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            txt_itemname_for_sale = itemView.FindViewById<TextView>(Resource.Id.txt_itemname_for_sale);
            txt_unit_for_sale = ItemView.FindViewById<TextView>(Resource.Id.txt_unit_for_sale);
            txt_barcode_for_sale = ItemView.FindViewById<TextView>(Resource.Id.txt_barcode_for_sale);

            // The position is read at tap time, so recycled cards report their current row.
            itemView.Click += (sender, e) => listener(base.Position);
        }
    }
}
