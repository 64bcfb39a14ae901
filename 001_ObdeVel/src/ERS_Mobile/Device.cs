using System;

namespace ERS_Mobile.Model
{
    /// <summary>
    /// A registered phone and its licence: the licence runs licenseDays days from installedDate.
    /// </summary>
    public class Device
    {
        public string deviceId { get; set; }
        public string deviceType { get; set; }
        public string businessName { get; set; }
        public string address { get; set; }
        public string city { get; set; }
        public string phone { get; set; }
        public string email { get; set; }
        public DateTime installedDate { get; set; }
        public int licenseDays { get; set; }
    }
}
