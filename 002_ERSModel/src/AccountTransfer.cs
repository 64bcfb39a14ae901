/*
 * Records a movement of money between two Account rows. Each side has a Guid and an optional
 * loaded Account object, and the record also keeps the date, separate out and in amounts, a
 * curr_rate, a remark and an is_opening flag.
 */
using ERS_Model.Common;
using System;

namespace ERS_Model
{
    public class AccountTransfer : GlobalFields
    {
        public Guid tranid { get; set; }
        public string tran_ref_id { get; set; }
        /// <summary>
        /// This is nullable, unlike to_accid, so a transfer can be stored with no source account
        /// while the target is always set.
        /// </summary>
        public Guid? from_accid { get; set; }
        public Account from_account { get; set; }
        public Guid to_accid { get; set; }
        public Account to_account { get; set; }
        public DateTime trandate { get; set; }
        public decimal out_amount { get; set; }
        public decimal in_amount { get; set; }
        public string remark { get; set; }
        public bool is_opening { get; set; }
        public decimal curr_rate { get; set; }
    }
}
