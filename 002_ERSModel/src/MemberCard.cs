/*
 * A member card with holder details, an expiry, a balance, a card type and prefixed discount and
 * money-back decimals, plus shapes derived from it. MemberCardAmount adds qty and tolAmount, and
 * MemberCardBal adds sBal. MemberCardParam carries only two nullable fields, cardTypeId and
 * expireAt.
 */
using ERS_Model.Common;
using System;

namespace ERS_Model
{
    public class MemberCard : GlobalFields
    {
        public int cardId { get; set; }
        public string cardno { get; set; }
        public string name { get; set; }
        public string address { get; set; }
        public string city { get; set; }
        public string ph { get; set; }
        public string email { get; set; }
        /// <summary>
        /// Discount and money-back come in four prefixed pairs: fDis/fMoneyBack, bDis/bMoneyBack,
        /// aDis/aMoneyBack and cDis/cMoneyBack. The pairs are spread through this list rather than
        /// grouped together.
        /// </summary>
        public decimal fDis { get; set; }
        public decimal bDis { get; set; }
        /// <summary>
        /// This is nullable, so a card may have no expiry date.
        /// </summary>
        public DateTime? expireAt { get; set; }
        public decimal balance { get; set; }
        public int? cardTypeId { get; set; }
        public decimal fMoneyBack { get; set; }
        public decimal bMoneyBack { get; set; }
        public decimal aDis { get; set; }
        public decimal aMoneyBack { get; set; }
        public DateTime? dob { get; set; }//date of birth
        public bool isFoodCourt { get; set; }
        /// <summary>
        /// This is nullable, so a card may have no session id.
        /// </summary>
        public long? sessionId { get; set; }
        public decimal cDis { get; set; }
        public decimal cMoneyBack { get; set; }
    }

    public class MemberCardAmount : MemberCard
    {
        public decimal qty { get; set; }
        public decimal tolAmount { get; set; }
    }

    public class MemberCardBal : MemberCard
    {
        public decimal sBal { get; set; }
    }

    public class MemberCardParam
    {
        public int? cardTypeId { get; set; }
        public DateTime? expireAt { get; set; }
    }
}
