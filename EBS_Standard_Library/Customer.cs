/*
 * A customer's id and name, searched and shown in the customer lists.
 */
namespace EBS_Standard_Library
{
    public class Customer
    {
        public string customerid { get; set; }
        public string name { get; set; }
    }
}
