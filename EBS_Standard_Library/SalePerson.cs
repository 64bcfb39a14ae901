/*
 * A sale person's id and name, as set on a voucher.
 */
namespace EBS_Standard_Library
{
    public class SalePerson
    {
        public string salepersonid { get; set; }
        public string name { get; set; }
    }
}
