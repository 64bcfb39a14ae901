namespace ERS_Mobile.Model
{
    /// <summary>
    /// The licence server's reason for a refusal.
    /// </summary>
    public class ResponseMessage
    {
        public string message { get; set; }
    }
}
