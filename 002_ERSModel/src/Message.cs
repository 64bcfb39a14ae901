/*
 * A message with a long key, date, two login id strings crloginId and reloginId, the msg text and
 * a msgType.
 */
using System;

namespace ERS_Model
{
    public class Message
    {
        public long msgId { get; set; }
        public DateTime msgDate { get; set; }
        public string crloginId { get; set; }
        public string reloginId { get; set; }
        public string msg { get; set; }
        public string msgType { get; set; }
    }
}
