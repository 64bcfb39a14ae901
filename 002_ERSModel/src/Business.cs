/*
 * Profile of a business keyed by a Guid. It holds name and type, openHour text, address and city,
 * phone, email, website and social strings, and an aboutUs text. It also has two decimal values
 * bLat and bLong, an image string and a LoginEmail.
 */
using ERS_Model.Common;
using System;

namespace ERS_Model
{
    public class Business : GlobalFields
    {
        public Guid bId { get; set; }
        public string bName { get; set; }
        public string bType { get; set; }
        public string openHour { get; set; }
        public string bAddress { get; set; }
        public string bCity { get; set; }
        public string bPh { get; set; }
        public string bEmail { get; set; }
        public string bWebsite { get; set; }
        public string bSocial { get; set; }
        public string aboutUs { get; set; }
        public decimal bLat { get; set; }
        public decimal bLong { get; set; }
        public string bImage { get; set; }
        public string LoginEmail { get; set; }
    }
}
