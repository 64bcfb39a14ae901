namespace EBS_Standard_Library
{
    public class PriceType
    {
        public int priceid { get; set; }
        public string price_name { get; set; }
        public bool show_in_pos { get; set; }

        /// <summary>
        /// Spinners show an item's ToString, so a price type shows its name.
        /// </summary>
        public override string ToString() => price_name;
    }
}
