/*
 * A payment on a member card with a long key, the card id, an optional voucher id and session id,
 * date, amount and description, and a moneyBack flag. It also has a required account Guid with its
 * loaded Account.
 */
using ERS_Model.Common;
using System;

namespace ERS_Model
{
    public class MemberCardPayment : GlobalFields
    {
        public long payId { get; set; }
        public int cardId { get; set; }
        public long? vId { get; set; }
        public DateTime paydate { get; set; }
        public decimal amount { get; set; }
        public string description { get; set; }
        public bool moneyBack { get; set; }
        public long? sessionId { get; set; }  
        public Guid accid { get; set; }
        public Account account { get; set; }
    }
}
