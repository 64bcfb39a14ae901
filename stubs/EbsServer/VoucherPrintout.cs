// Replaces the app's server (which is not to be had): its printer stand-in, which writes a voucher
// as plain text under the name of the chosen paper.
using System.Globalization;
using System.Linq;
using System.Text;
using EBS_Standard_Library;

namespace EbsServer
{
    internal static class VoucherPrintout
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        /// <summary>
        /// The voucher as printed lines: id, date, customer, one line per item (qty x price, its
        /// discount and tax when set, amount), then total, discount (the voucher's and its
        /// receipts'), received and change.
        /// </summary>
        public static string Text(SaleVoucher v, string paper)
        {
            var details = v.voucherDetail ?? new SaleVoucherDetail[0];
            var receipts = v.cashReceive ?? new CashReceive[0];

            var s = new StringBuilder();
            s.AppendLine("== PRINT " + paper + " ==");
            s.AppendLine("Voucher:  " + v.voucherid);
            s.AppendLine("Date:     " + v.invdate.ToString("yyyy-MM-dd", Invariant));
            s.AppendLine("Customer: " + (v.customer == null ? "" : v.customer.name));
            foreach (var d in details)
            {
                string discountAndTax = (d.discount != 0 ? " dis " + d.discount.ToString("0.##", Invariant) : "")
                    + (d.tax != 0 ? " tax " + d.tax.ToString("0.##", Invariant) : "");
                s.AppendLine(string.Format(Invariant, "  {0}  {1} x {2}{3} = {4}",
                    d.item_name, d.qty.ToString("0.##", Invariant), Money(d.price), discountAndTax, Money(d.lineamount)));
            }
            s.AppendLine("Total:    " + Money(details.Sum(d => d.lineamount)));
            s.AppendLine("Discount: " + Money(v.discount_amount + receipts.Sum(r => r.discount)));
            s.AppendLine("Received: " + Money(receipts.Sum(r => r.receive)));
            s.AppendLine("Change:   " + Money(receipts.Sum(r => r.change_given)));
            s.AppendLine("== END PRINT ==");
            return s.ToString();
        }

        private static string Money(decimal value) => value.ToString("N2", Invariant);
    }
}
