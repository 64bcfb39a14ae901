/*
 * FeedBack stores one optional rate and comment for a vId and an optional item. FeedBackComment is
 * a dated rate and comment, and FeedBackCount pairs an item and a rate value with an rCount.
 */
using ERS_Model.Common;
using System;

namespace ERS_Model
{



    public class FeedBack : GlobalFields
    {
        public long fbId { get; set; }
        public long vId { get; set; }
        public int? itemId { get; set; }
        public Item item { get; set; }
        public int? rate { get; set; }
        public string comment { get; set; }
    }

    public class FeedBackComment
    {
        public int? rate { get; set; }
        public string comment { get; set; }
        public DateTime date { get; set; }
    }

    public class FeedBackCount
    {
        public int itemId { get; set; }
        public Item item { get; set; }
        /// <summary>
        /// This is non-nullable, unlike FeedBack.rate, so a count row always has a concrete rate
        /// value.
        /// </summary>
        public int rate { get; set; }
        public int rCount { get; set; }
    }
}
