/*
 * One voucher line. lineamount is stored rather than derived: it is set to qty times price when
 * the line is added and taken from the edit screen after an edit.
 */
namespace EBS_Standard_Library
{
    public class SaleVoucherDetail
    {
        public string itemid { get; set; }
        public string item_name { get; set; }
        public decimal qty { get; set; }
        public decimal price { get; set; }
        public decimal discount { get; set; }
        public decimal tax { get; set; }
        public decimal lineamount { get; set; }
    }
}
