/*
 * A department keyed by int depId, with name, commission and a useApp flag. It has three parallel
 * print setting groups: unprefixed, s-prefixed and v-prefixed. Each group holds printer type,
 * printer, IP address, a nullable copy count and paper size, so a group can leave its count unset.
 */
using ERS_Model.Common;

namespace ERS_Model
{
    public class Department : GlobalFields
    {
        public int depId { get; set; }
        public string name { get; set; }
        public string printerType { get; set; }
        public string printer { get; set; }
        public string ipAddress { get; set; }
        public int? nOfCopy { get; set; }
        public string paperSize { get; set; }
        public bool useApp { get; set; }
        public string sprinterType { get; set; }
        public string sprinter { get; set; }
        public string sipAddress { get; set; }
        public int? snOfCopy { get; set; }
        public string spaperSize { get; set; }
        public decimal commission { get; set; }
        public string vprinterType { get; set; }
        public string vprinter { get; set; }
        public string vipAddress { get; set; }
        public int? vnOfCopy { get; set; }
        public string vpaperSize { get; set; }
    }
}
