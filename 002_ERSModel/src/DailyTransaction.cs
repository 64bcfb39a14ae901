/*
 * Lays out one material's movement as an opening figure, then purchases, sales and adjusts as
 * TranDetail sequences, then a closing figure. Opening and closing are stored values, and nothing
 * here derives closing from the lines.
 */
using System;
using System.Collections.Generic;

namespace ERS_Model
{
    public class DailyTransaction
    {
        public Material material { get; set; }
        public decimal opening { get; set; }
        /// <summary>
        /// Because these are IEnumerable, a deferred query can be assigned, and each enumeration
        /// then reruns it.
        /// </summary>
        public IEnumerable<TranDetail> purchases { get; set; }
        public IEnumerable<TranDetail> sales { get; set; }
        public IEnumerable<TranDetail> adjusts { get; set; }
        public decimal closing { get; set; }
    }

    public class TranDetail
    {
        public long id { get; set; }
        public string no { get; set; }
        public string sName { get; set; }
        public string name1 { get; set; }
        public string name2 { get; set; }
        public string name3 { get; set; }
        public DateTime date { get; set; }
        public decimal qty { get; set; }
        public decimal price { get; set; }
        public decimal amount { get; set; }
        public string unitType { get; set; }
    }
}
