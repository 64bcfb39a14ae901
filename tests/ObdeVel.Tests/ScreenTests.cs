/*
 * Runs each main screen of the app end to end on the phone, starting from the login screen. Most
 * tests log in through PhoneTest and then drive the screens with Run commands such as tap, type,
 * pick, row, date, back and enter. They read results through Text, Rows, Line and the screen dump.
 * Several tests stop the shared fixture server, or replace it with one started on an altered data
 * file, to check how each screen reacts when the server is unreachable or its data is unreadable.
 */
using System;
using System.IO;
using Xunit;

namespace ObdeVel.Tests
{
    /// <summary>
    /// The screens of the first commit, each job run on the phone from the login screen.
    /// </summary>
    public class ScreenTests : PhoneTest
    {
        [Fact]
        public void Server_address_is_tested_saved_and_shown_on_the_login_screen()
        {
            // With no saved server name in the app home, the login screen must start in its
            // no-connection state.
            File.Delete(Path.Combine(home, "ServerComputerName.txt"));
            Start();
            Assert.Equal("No connection to server, click here!", Text("lbl_ConnectionStatus"));

            // A host under the reserved .invalid domain never resolves, so the connection test
            // fails before the loopback address is tried.
            Run("tap lbl_ConnectionStatus", "type txt_server_name nohost.invalid", "tap CmdTestConnection");
            Assert.Contains("!! \"No Connection\"", screen);
            Run("tap OK", "type txt_server_name 127.0.0.1", "tap CmdTestConnection");
            Assert.Contains("!! \"Connection Success\"", screen);
            Run("tap OK", "tap CmdServerNameSave", "outside");

            Assert.StartsWith("== LoginActivity", screen);
            // The file holds only the server name, with no line break or other text.
            Assert.Equal("127.0.0.1", File.ReadAllText(Path.Combine(home, "ServerComputerName.txt")));
        }

        [Fact]
        public void Login_needs_the_right_password_and_downloads_everything()
        {
            Login("admin", "wrong");
            Assert.Contains("Login Fail!", screen);

            // Each "Login Fail!" dialog must be dismissed before the corrected password is typed.
            Run("tap Ok", "type txt_Password admin123", "tap CmdLoginOk");
            Assert.StartsWith("== MainActivity", screen);
            // These counts come from the fixture data, so changing data.json changes them.
            Assert.Equal(5, Public_Variables.public_items.Count);
            Assert.Equal(2, Public_Variables.public_customers.Count);
            Assert.Equal(2, Public_Variables.public_salepersons.Count);
            Assert.Equal("A", Public_Variables.public_machineID);
            Assert.True(Public_Variables.Customer_SACUS);
        }

        [Fact]
        public void Login_fails_when_what_it_downloads_after_the_users_cannot_be_read()
        {
            server.Dispose();
            // The fixture is parsed, and the last program option's value is blanked in a copy in
            // the app home. The users still load, but a later download fails.
            var data = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
            data["programoption"].Last["value"] = "";
            File.WriteAllText(Path.Combine(home, "data.json"), data.ToString());
            // The using block stops this server right after the login, so no later step reaches
            // it.
            using (EbsServer.Server.Start(Path.Combine(home, "data.json"), printer))
            {
                Login();
            }

            Assert.StartsWith("== LoginActivity", screen);
            Assert.Contains("Login Fail!", screen);
        }

        [Fact]
        public void Login_without_server_says_no_connection()
        {
            server.Dispose();
            Start();
            Run("tap CmdLoginOk");
            Assert.Contains("!! \"No Connection\"", screen);
        }

        [Fact]
        public void Main_menu_opens_options_and_contact_us_logs_out_and_back_ends_the_app()
        {
            Login();
            // Opening options shows a dialog that must be dismissed before the options screen is
            // reached.
            Run("tap MainLayout_Option", "tap OK");
            Assert.StartsWith("== OptionsActivity", screen);
            Run("back", "tap MainLayout_ContactUs");
            Assert.StartsWith("== ContactUsActivity", screen);
            Assert.Equal("ObdeVel", Text("Title1"));

            Run("back", "tap MainLayout_Logout");
            Assert.StartsWith("== LoginActivity", screen);

            Run("type txt_UserName admin", "type txt_Password admin123", "tap CmdLoginOk", "back");
            // Back on the main screen after a fresh login ends the app rather than returning to
            // the login screen.
            Assert.True(phone.Ended);
        }

        [Fact]
        public void Items_sale_and_vouchers_need_the_server()
        {
            Login();
            // The server is stopped after login, so the data downloaded at login is not enough for
            // these three menus.
            server.Dispose();
            foreach (var menu in new[] { "MainLayout_Item", "MainLayout_Sale", "MainLayout_Vouchers" })
            {
                Run("tap " + menu);
                Assert.Contains("!! \"No connection to server\"", screen);
                Run("tap OK");
                Assert.StartsWith("== MainActivity", screen);
            }
        }

        [Fact]
        public void Items_are_listed_by_group_price_type_and_search()
        {
            Login();
            Run("tap MainLayout_Item");
            Assert.Equal("4", Text("txt_count"));
            // Row fields are number, name, unit, barcode, group and price. Only four of the five
            // downloaded items are listed.
            Assert.Contains("1 | Cola 330ml | can | 8850001 | Soft drinks | 600.00", Rows("ItemRecycler")[0]);

            // Price type 1 switches the first row from 600.00 to 550.00.
            Run("pick PriceTypeSpinner 1");
            Assert.Contains("550.00", Rows("ItemRecycler")[0]);
            Run("pick ItemGroupSpinner 2");
            Assert.Equal("1", Text("txt_count"));
            Assert.Contains("Potato Chips", Rows("ItemRecycler")[0]);

            Run("pick ItemGroupSpinner 0", "type SearchBox Water", "tap CmdSearch");
            Assert.Equal("1", Text("txt_count"));
            // A barcode prefix matches all four listed items, and the enter key searches just as
            // the button does.
            Run("type SearchBox 885000", "enter SearchBox");
            Assert.Equal("4", Text("txt_count"));
        }

        [Fact]
        public void Options_are_saved_restored_and_the_counter_reaches_the_voucher_list()
        {
            Login("user1", "pass1");
            Run("tap MainLayout_Option");
            Assert.Contains("!! \"Welcome from Option\"", screen);
            Run("tap OK");
            // These are the first-login defaults: tax with sale price is checked, the discount
            // type is percentage, and paper choice is off until a Bluetooth printer is enabled.
            Assert.Contains("[x]", Line("rbt_TaxWithSalePrice"));
            Assert.Equal("Percentage (%)", Text("lblDiscountTypeOption"));
            Assert.Contains("[off]", Line("rbt_PrintPaper_Default_Option"));
            Run("check chkUseBluetoothPrinter");
            Assert.DoesNotContain("[off]", Line("rbt_PrintPaper_Default_Option"));

            // Counter index 1 is "B" and printer index 2 is "Slip Paper". The welcome dialog shows
            // only before the first save.
            Run("pick spnCounterID 1", "pick spnDefaultPrinter 2", "tap btnSaveOption", "back", "tap MainLayout_Option");
            Assert.DoesNotContain("Welcome from Option", screen);
            Assert.Equal("B", Text("spnCounterID"));
            Assert.Equal("Slip Paper", Text("spnDefaultPrinter"));

            Run("back", "tap MainLayout_Logout", "type txt_UserName user1", "type txt_Password pass1", "tap CmdLoginOk");
            Vouchers("2026-01-15");
            Assert.Single(Rows("Recyclerview_in_VoucherList"));
            // After logging in again, the voucher list uses counter B, so only MB-1 of that day
            // appears.
            Assert.Contains("MB-1", Rows("Recyclerview_in_VoucherList")[0]);
        }

        [Fact]
        public void Voucher_list_shows_the_day_of_this_counter_and_user_with_totals_search_and_opens_a_voucher()
        {
            Login();
            Run("tap MainLayout_Vouchers");
            // Before a date is picked, the list shows no vouchers.
            Assert.Equal("0", Text("avp_txt_SV"));

            Run("tap txt_startDate_in_VoucherList", "date datepicker_in_Custom_DateSelect_Layout 2026-01-15", "tap CmdSelectDateOk");
            Assert.Equal("2", Text("avp_txt_SV"));
            Assert.Equal("7,968.00", Text("grandtotal_amount_txt_SL"));
            Assert.Equal("300.00", Text("summary_CS_grandtotal_dis_txt_SL"));
            // The received total is the amount less the discount: 7,968.00 minus 300.00 gives
            // 7,668.00, which leaves a balance of 0.00.
            Assert.Equal("7,668.00", Text("summary_CS_grandtotal_recieve_amount_txt_SL"));
            Assert.Equal("0.00", Text("summary_grandtotal_balance_amount_txt_SL"));

            // Cancel leaves the earlier day in place, so the count stays at 2.
            Run("tap txt_startDate_in_VoucherList", "date datepicker_in_Custom_DateSelect_Layout 2026-01-16", "tap CmdSelectDateCancel");
            Assert.Equal("2", Text("avp_txt_SV"));

            Run("type searchBox_in_VoucherList Golden", "tap CmdSearch_in_VoucherList");
            Assert.Single(Rows("Recyclerview_in_VoucherList"));
            Run("type searchBox_in_VoucherList MA-2", "enter searchBox_in_VoucherList");
            Assert.Contains("MA-2", Rows("Recyclerview_in_VoucherList")[0]);

            Run("row Recyclerview_in_VoucherList 0");
            Assert.StartsWith("== SalesActivity", screen);
            Assert.Equal("MA-2", Text("txtSaleVoucherID"));
        }

        [Fact]
        public void Voucher_row_counts_the_voucher_discount_without_cash_receipts()
        {
            Login("user1", "pass1");
            Vouchers("2026-01-15");
            // Row fields are amount, discount, received and balance. With no cash receipts, 600.00
            // less the 100.00 discount leaves 500.00 owed.
            Assert.Contains("600.00 | 100.00 | 0.00 | 500.00", Rows("Recyclerview_in_VoucherList")[0]);
            Assert.Equal("500.00", Text("summary_grandtotal_balance_amount_txt_SL"));
        }

        [Fact]
        public void Licence_info_is_empty_and_activation_is_refused()
        {
            Start();
            Run("tap lbl_License_Title");
            Assert.StartsWith("== LicenseInfoActivity", screen);
            Assert.Equal("", Text("licTxtStatus"));

            Run("tap licInfo_Renew_Button", "type licCheck_Txt_First ab12", "type licCheck_Txt_Second cd34", "type licCheck_Txt_Third ef56");
            // Typed key parts are shown in upper case.
            Assert.Equal("AB12", Text("licCheck_Txt_First"));
            Assert.Contains("[off]", Line("licCheck_Activate_Button"));
            Run("type licCheck_Txt_Fourth gh78");
            // Activation is enabled only once all four key parts are filled.
            Assert.DoesNotContain("[off]", Line("licCheck_Activate_Button"));

            Run("tap licCheck_Activate_Button");
            Assert.Contains("Error occur while registering this device.", screen);
        }
    }
}
