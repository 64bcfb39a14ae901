/*
 * Drives the sale screen on the phone: adding item rows, editing a line, picking a customer, sale
 * person and note, and saving. Each test logs in, works the screen through Run commands and reads
 * it back through Text, Rows and screen. Saving is checked on the server side through Voucher. A
 * new sale is expected under id "MA-4", and an edited one keeps its own id.
 */
using Xunit;

namespace ObdeVel.Tests
{
    /// <summary>
    /// The sale screen: lines, customer, sale person, note and saving.
    /// </summary>
    public class SaleTests : PhoneTest
    {
        [Fact]
        public void New_sale_of_two_items_is_saved_with_its_totals()
        {
            Login();
            // Rows 0 and 2 of the item list add one unit each: 600 plus 1,200 gives the 1,800.00
            // total.
            Run("tap MainLayout_Sale", "row recycler_view_for_sale 0", "row recycler_view_for_sale 2");
            Assert.Equal("2", Text("txtTotalQty_in_sale"));
            Assert.Equal("1,800.00", Text("txtTotalAmount_in_sale"));

            Run("tap SaveLayout");
            // A successful save moves on to the cash receive screen, so the screen text starts
            // with its name.
            Assert.StartsWith("== CashReceiveActivity", screen);
            var saved = Voucher("MA-4");
            Assert.Equal("MA", saved.counter);
            Assert.Equal("admin", saved.loginid);
            Assert.Equal(new[] { "Cola 330ml", "Potato Chips" }, System.Array.ConvertAll(saved.voucherDetail, d => d.item_name));
            // The second line is the chips at 1,200, so the 600 of the 1,800 total belongs to the
            // cola.
            Assert.Equal(1200, saved.voucherDetail[1].lineamount);
        }

        [Fact]
        public void Voucher_opened_from_the_list_is_saved_again_under_its_id()
        {
            Login();
            Vouchers("2026-01-15");
            Run("row Recyclerview_in_VoucherList 0");
            Assert.Equal("Golden Shop", Text("txtCustomer_in_sale"));
            Assert.Equal("Sam Lee", Text("txtSalePerson_in_sale"));
            Assert.Equal("paid in two parts", Text("txtNote_in_sale"));
            // The opened voucher loads its two existing lines along with its customer, sale person
            // and note.
            Assert.Equal(2, Rows("recycler_view_for_VD").Length);

            // Adding item row 1 makes a third line, and the save must reuse MA-1, keep both cash
            // receipts and create no MA-4.
            Run("row recycler_view_for_sale 1", "tap SaveLayout");
            Assert.Equal("MA-1", Text("txtSaleVoucherID"));
            Assert.Equal(3, Voucher("MA-1").voucherDetail.Length);
            Assert.Equal(2, Voucher("MA-1").cashReceive.Length);
            Assert.Null(Voucher("MA-4"));
        }

        [Fact]
        public void Line_edited_on_the_edit_screen_takes_its_quantity_and_amount()
        {
            Login();
            Run("tap MainLayout_Sale", "row recycler_view_for_sale 0", "row recycler_view_for_VD 0");
            Assert.StartsWith("== VoucherDetail_EditItemActivity", screen);
            // Quantity 3 at 600 a unit gives the 1,800.00 total checked after OK returns to the
            // sale screen.
            Run("type edit_qty_in_Custom_EditItem_Layout 3", "tap CmdOk_Edit_In_Custom_EditItem_Layout");

            Assert.StartsWith("== SalesActivity", screen);
            Assert.Equal("3", Text("txtTotalQty_in_sale"));
            Assert.Equal("1,800.00", Text("txtTotalAmount_in_sale"));
        }

        [Fact]
        public void Quantity_cleared_or_a_lone_point_on_the_edit_screen_is_taken_as_0()
        {
            Login();
            // Two lines are added, 600 and 1,200. The first line's quantity is cleared and then
            // set to a lone point, and both must count as 0.
            Run("tap MainLayout_Sale", "row recycler_view_for_sale 0", "row recycler_view_for_sale 2", "row recycler_view_for_VD 0",
                "type edit_qty_in_Custom_EditItem_Layout", "type edit_qty_in_Custom_EditItem_Layout .");
            Assert.Equal("0.00", Text("edittotalamount_in_Custom_EditItem_Layout"));
            // The plus button starts from the 0 that the lone point gave, so the quantity becomes
            // 1.
            Run("tap CmdPlusQty_in_Custom_EditItem_Layout");
            Assert.Equal("1", Text("edit_qty_in_Custom_EditItem_Layout"));
            // A lone point typed as the amount turns back into quantity 0, undoing the plus.
            Run("type edittotalamount_in_Custom_EditItem_Layout .", "tap CmdOk_Edit_In_Custom_EditItem_Layout");

            // The cola line keeps its 600 price but counts 0 units, so only the chips line adds to
            // the totals: quantity 1, amount 1,200.00.
            Assert.Contains("Cola 330ml | x 0 | Price : 600.00 | 0.00", Rows("recycler_view_for_VD")[0]);
            Assert.Equal("1", Text("txtTotalQty_in_sale"));
            Assert.Equal("1,200.00", Text("txtTotalAmount_in_sale"));
        }

        [Fact]
        public void Customer_is_chosen_by_search()
        {
            Login();
            Run("tap MainLayout_Sale", "tap Customer_Layout_in_Sale", "type txt_search_customer Blue", "tap CmdSearch_in_customer");
            // The search "Blue" must leave exactly one customer row before it is picked.
            Assert.Single(Rows("CustomerRecView"));
            Run("row CustomerRecView 0", "tap CmdOK");
            Assert.Equal("Blue Star Mart", Text("txtCustomer_in_sale"));

            Run("row recycler_view_for_sale 0", "tap SaveLayout");
            // The chosen customer's id is stored on the saved voucher, not just its name shown on
            // screen.
            Assert.Equal("C002", Voucher("MA-4").customer.customerid);
        }

        [Fact]
        public void Sale_person_is_chosen_and_removed()
        {
            Login();
            Run("tap MainLayout_Sale", "tap SalePerson_Layout_in_Sale", "row recyclerView_SalePerson 1", "tap cmdOk_in_SalePerson");
            Assert.Equal("Nora Kim", Text("txtSalePerson_in_sale"));

            Run("tap SalePerson_Layout_in_Sale");
            // Reopening the picker shows the current choice, so the remove button has something to
            // clear.
            Assert.Equal("Nora Kim", Text("txtSelected_SalePerson"));
            Run("tap cmdRemoveSalePerson", "tap cmdOk_in_SalePerson");
            Assert.Equal("None", Text("txtSalePerson_in_sale"));

            // With no sale persons kept from the login, the picker asks the server for them.
            Public_Variables.public_salepersons = new System.Collections.Generic.List<EBS_Standard_Library.SalePerson>();
            Run("tap SalePerson_Layout_in_Sale");
            // Rows show the sale person id and name, and row 1 here must match what the login list
            // gave.
            Assert.Contains("S02 | Nora Kim", Rows("recyclerView_SalePerson")[1]);
        }

        [Fact]
        public void Note_is_written_and_saved()
        {
            Login();
            // The typed note has a leading and a trailing space, and both the shown and the saved
            // note come out without them.
            Run("tap MainLayout_Sale", "tap Note_Layout_in_Sale", "type te_note  call first ", "tap cb_note_ok");
            Assert.Equal("call first", Text("txtNote_in_sale"));

            Run("row recycler_view_for_sale 0", "tap SaveLayout");
            Assert.Equal("call first", Voucher("MA-4").note);
        }

        [Fact]
        public void Sale_without_lines_is_not_saved()
        {
            Login();
            Run("tap MainLayout_Sale", "tap SaveLayout");
            // The refusal appears as a message, and the app stays on the sale screen rather than
            // moving to cash receive.
            Assert.Contains("!! \"Empty Voucher\"", screen);
            Assert.StartsWith("== SalesActivity", screen);
            Assert.Null(Voucher("MA-4"));
        }
    }
}
