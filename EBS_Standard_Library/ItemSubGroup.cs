/*
 * An item's subgroup, known by its name only.
 */
namespace EBS_Standard_Library
{
    public class ItemSubGroup
    {
        public string subgroupname { get; set; }
    }
}
