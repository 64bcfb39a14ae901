/*
 * Bundles one card's opening and closing figures with its payment records and vouchers.
 */
namespace ERS_Model
{
    public class MemberCardVoucherPay
    {
        public decimal opening { get; set; }
        public MemberCard memberCard { get; set; }
        public MemberCardPayment[] payments { get; set; }
        public Voucher[] vouchers { get; set; }
        public decimal closing { get; set; }
    }
}
