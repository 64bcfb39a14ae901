/*
 * Holds a printer's name, type, IP address and an online flag.
 */
namespace ERS_Model
{
    public class PrinterStatus
    {
        public string printerName { get; set; }
        public string printerType { get; set; }
        public string ipAddress { get; set; }
        public bool online { get; set; }
    }
}
