/*
 * Describes one form by its string id and display name, plus integer pType and sortNo values.
 */
namespace ERS_Model
{
    public class AppForm
    {
        public string formId { get; set; }
        public string formName { get; set; }
        public int pType { get; set; }
        public int sortNo { get; set; }
    }
}
