namespace EBS_Standard_Library
{
    public class ItemGroup
    {
        public int groupid { get; set; }
        public string group_name { get; set; }

        /// <summary>
        /// Spinners show an item's ToString, so a group shows its name.
        /// </summary>
        public override string ToString() => group_name;
    }
}
