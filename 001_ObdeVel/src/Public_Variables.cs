/*
 * Process-wide static settings and cached lists shared by the activities; nothing here initialises
 * them, so each starts as null, false or 0 until other code sets it. OptionsActivity reads the
 * four flags and DiscoutTypeOption_DISTY and writes public_machineID, while ReadyToPrintActivity
 * builds "N"+places format strings from the decimal-place counts.
 */
using System.Collections.Generic;

using EBS_Standard_Library;

namespace ObdeVel
{
    class Public_Variables
    {
        public static List<Item> public_items { get; set; }
        public static List<ItemGroup> public_itemgroup { get; set; }
        public static List<PriceType> public_pricetype { get; set; }
        public static List<Customer> public_customers { get; set; }
        public static List<SalePerson> public_salepersons { get; set; }
        public static string DiscoutTypeOption_DISTY { get; set; }
        public static bool DiscountWithSalePrice_SPDIS { get; set; }
        public static bool TaxWithSalePrice_SPTAX { get; set; }
        public static bool Customer_SACUS { get; set; }
        public static bool SalePerson_SAPER { get; set; }
        public static string public_server_name { get; set; }
        public static string public_machineID { get; set; }
        public static string public_currentLoginID { get; set; }
        public static int public_price_dec_places { get; set; }
        public static int public_discount_dec_places { get; set; }
        public static int public_tax_dec_places { get; set; }
        public static int public_qty_dec_places { get; set; }

        public static string public_current_deviceID { get; set; }

    }
}
