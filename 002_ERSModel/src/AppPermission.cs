/*
 * Links a login to a form by their string ids and holds the loaded AppForm. Five boolean flags,
 * pRead through pUnlock, cover each action on that form.
 */
namespace ERS_Model
{
    public class AppPermission
    {
        public string loginId { get; set; }
        public string formId { get; set; }
        public AppForm appForm { get; set; }
        public bool pRead { get; set; }
        public bool pAdd { get; set; }
        public bool pEdit { get; set; }
        public bool pDelete { get; set; }
        public bool pUnlock { get; set; }
    }
}
