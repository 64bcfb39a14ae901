/*
 * A card type with an int key and a name.
 */
namespace ERS_Model
{
    public class MemberCardType
    {
        public int cardTypeId { get; set; }
        public string name { get; set; }
    }
}
