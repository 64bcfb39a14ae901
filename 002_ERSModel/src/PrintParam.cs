/*
 * Carries an objType tag with an untyped id, one data object and a data list.
 */
namespace ERS_Model
{
    public class PrintParam
    {
        public string objType { get; set; }
        public object id { get; set; }
        public object data { get; set; }
        public object[] dataList { get; set; }
    }
}
