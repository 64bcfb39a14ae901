namespace ERS_Mobile.Model
{
    /// <summary>
    /// A licence key entered for a device, sent to the licence server.
    /// </summary>
    public class AddLicense
    {
        public string deviceId { get; set; }
        public string licenseKey { get; set; }
    }
}
