/*
 * Pairs a series name and a Category with an array of decimal data points.
 */
using System;

namespace ERS_Model
{
    public class CategorySeries
    {
        public string name { get; set; }
        public Category category { get; set; }
        public Decimal[] data { get; set; }
    }
}
