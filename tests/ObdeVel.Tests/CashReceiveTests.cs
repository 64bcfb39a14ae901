using Xunit;

namespace ObdeVel.Tests
{
    /// <summary>
    /// Cash receive, printing to the server's printer and to a Bluetooth printer.
    /// </summary>
    public class CashReceiveTests : PhoneTest
    {
        [Fact]
        public void Full_payment_gives_change_and_shows_in_the_voucher_list()
        {
            SaleOfOneCola();
            Assert.Equal("600.00", Text("txtVoucherReceivable"));
            // 1000 received against 600 receivable leaves 1000 - 600 = 400, labelled as change.
            Run("type txtReceived 1000");
            Assert.Equal("Change", Text("LabelforChange"));
            Assert.Equal("400.00", Text("txtVoucherBalance"));

            Run("tap cmdVoucherCashSave");
            Assert.StartsWith("== ReadyToPrintActivity", screen);
            Run("back", "back", "tap MainLayout_Vouchers");
            Assert.Equal("600.00", Text("summary_CS_grandtotal_recieve_amount_txt_SL"));
            Assert.Equal("0.00", Text("summary_grandtotal_balance_amount_txt_SL"));
        }

        [Fact]
        public void Part_payment_with_a_percent_discount_leaves_a_balance()
        {
            SaleOfOneCola();
            // 10% of 600 is 60, so 540 is receivable, and 500 received then leaves 40 owing,
            // labelled as balance.
            Run("type txtVoucherDisPercent 10");
            Assert.Equal("60.00", Text("txtVoucherDisAmount"));
            Assert.Equal("540.00", Text("txtVoucherReceivable"));
            Run("type txtReceived 500");
            Assert.Equal("Balance", Text("LabelforChange"));
            Assert.Equal("40.00", Text("txtVoucherBalance"));

            Run("tap cmdVoucherCashSave");
            var receipt = Voucher("MA-4").cashReceive[0];
            // The voucher discount is stored on the receipt, and no change is given when payment
            // falls short.
            Assert.Equal((60m, 500m, 0m), (receipt.discount, receipt.receive, receipt.change_given));
        }

        [Fact]
        public void Discount_amount_fills_the_percent()
        {
            SaleOfOneCola();
            // 150 of 600 is 25%, and 600 - 150 = 450.
            Run("type txtVoucherDisAmount 150");
            Assert.Equal("25.00", Text("txtVoucherDisPercent"));
            Assert.Equal("450.00", Text("txtVoucherReceivable"));
        }

        [Fact]
        public void Empty_received_amount_is_refused()
        {
            SaleOfOneCola();
            Run("tap cmdVoucherCashSave");
            Assert.Contains("!! \"Received Amount\"", screen);
            Assert.StartsWith("== CashReceiveActivity", screen);
            // A refused save stores no receipt on the voucher.
            Assert.Null(Voucher("MA-4").cashReceive);
        }

        [Fact]
        public void Save_and_print_reaches_the_server_printer_with_the_chosen_paper()
        {
            SaleOfOneCola();
            Run("type txtReceived 600", "tap cmdVoucherCashSaveAndPrint");
            Assert.StartsWith("== PrintToServerPrinterActivity", screen);
            // The third paper name in the spinner reaches the server, which heads the printout
            // with it.
            Run("check rbt_PrintPaper_Customize", "pick spn_NamePrintPaperSize 2", "tap btn_PrintToPrinter");

            Assert.StartsWith("== ReadyToPrintActivity", screen);
            Assert.Contains("== PRINT Slip Paper ==", printer.ToString());
            Assert.Contains("MA-4", printer.ToString());
        }

        [Fact]
        public void Receipt_prints_to_a_paired_printer_only()
        {
            SaleOfOneCola();
            Run("type txtReceived 600", "tap cmdVoucherCashSave");
            Assert.Contains("Printers are not connected!", screen);
            Assert.Contains("[off]", Line("btnPrintToBluetoothPrinter"));

            // The Bluetooth button stays off until a printer is paired and the list refreshed.
            Run("pair Printer1", "tap btnRefreshBluetoothPrinter");
            Assert.DoesNotContain("[off]", Line("btnPrintToBluetoothPrinter"));
            Run("tap btnPrintToBluetoothPrinter");
            Assert.Contains("Voucher : MA-4", screen);
            Assert.Contains(">> Printer1: Received : 600.00", screen);

            Run("tap btnStartNewSale");
            Assert.StartsWith("== SalesActivity", screen);
            // A new sale starts with its voucher id cleared.
            Assert.Equal("", Text("txtSaleVoucherID"));
        }
    }
}
