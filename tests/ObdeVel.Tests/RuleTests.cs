/*
 * Checks the rules that sit under the screens without going through menus first. The first two
 * tests load the shared item list, either from the copied data.json or built by hand, and then
 * build an ItemsRecViewAdapter over it. The theory drives the voucher edit screen on the phone
 * instead, and checks that quantity and amount each recompute the other under both discount types.
 */
using System;
using System.IO;
using System.Linq;
using EBS_Standard_Library;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ObdeVel.Tests
{
    /// <summary>
    /// The rules the screens rest on: the item filters and rows, and the edit screen's arithmetic.
    /// </summary>
    public class RuleTests : PhoneTest
    {
        [Fact]
        public void Item_filter_keeps_listed_items_of_the_group_that_match_the_search()
        {
            // Fills the shared item list from the "item" array of the data.json copied beside the
            // test assembly, so the adapter below filters real fixture items.
            Public_Variables.public_items = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")))["item"].ToObject<System.Collections.Generic.List<Item>>();

            var adapter = new ItemsRecViewAdapter(1, 1, "885000", false);

            // The ids must come out in this order, so the test checks both which items are kept
            // and the order the filter keeps them in.
            Assert.Equal("I001 I002", string.Join(" ", adapter.filtered_items.Select(i => i.itemid)));
        }

        [Fact]
        public void Item_row_bound_again_shows_no_price_when_its_item_has_none_at_the_chosen_level()
        {
            // The second item has an empty price array, so no price exists for it at any level.
            Public_Variables.public_items = new System.Collections.Generic.List<Item>
            {
                new Item { item_name = "Cola", product_barcode = "1", itemPrices = new[] { new ItemPrice { priceid = 1, price = 600 } } },
                new Item { item_name = "Gift", product_barcode = "2", itemPrices = new ItemPrice[0] },
            };
            var adapter = new ItemsRecViewAdapter(-1, 1, "", false);
            // Row 0 is bound first so that txt_price holds a price; the second bind then proves
            // the field is cleared, not merely left at its initial empty text.
            var row = (ItemsRecViewAdapterViewHolder)adapter.OnCreateViewHolder(new Android.Support.V7.Widget.RecyclerView(Android.App.Application.Context), 0);

            adapter.OnBindViewHolder(row, 0);
            Assert.NotEqual("", row.txt_price.Text);
            adapter.OnBindViewHolder(row, 1);

            Assert.Equal("", row.txt_price.Text);
        }

        /// <summary>
        /// With quantity 2, "p" gives 2,268.00, which is 1,134 a unit, so three units give
        /// 3,402.00, and typing 1134 gives quantity 1. With "a" the unit is 1,249.50: 2,499.00 for
        /// two, 3,748.50 for three, and typing 2499 returns quantity 2.
        /// </summary>
        [Theory]
        [InlineData("p", "2,268.00", "3,402.00", "1134", "1")]
        [InlineData("a", "2,499.00", "3,748.50", "2499", "2")]
        public void Edit_screen_works_amount_from_quantity_and_back_with_discount_and_tax(string discount_type, string amount, string amount_of_three, string typed_amount, string qty)
        {
            Login();
            // The discount type is set before the vouchers open, so the edit screen computes with
            // it from the start.
            Public_Variables.DiscoutTypeOption_DISTY = discount_type;
            Vouchers("2026-01-15");
            Run("row Recyclerview_in_VoucherList 1", "row recycler_view_for_VD 0");
            Assert.Equal(amount, Text("edittotalamount_in_Custom_EditItem_Layout"));

            Run("type edit_qty_in_Custom_EditItem_Layout 3");
            Assert.Equal(amount_of_three, Text("edittotalamount_in_Custom_EditItem_Layout"));
            Run("type edittotalamount_in_Custom_EditItem_Layout " + typed_amount);
            Assert.Equal(qty, Text("edit_qty_in_Custom_EditItem_Layout"));
        }
    }
}
