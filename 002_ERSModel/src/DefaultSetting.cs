/*
 * A setting keyed by a string defaultId, with a description and a string value.
 */
namespace ERS_Model
{
    public class DefaultSetting
    {
        public string defaultId { get; set; }
        public string description { get; set; }
        public string  value { get; set; }
}
}
