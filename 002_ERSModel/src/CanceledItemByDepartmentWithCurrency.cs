/*
 * Groups canceled item rows three levels deep. The top level is one entry per currency string,
 * which holds per-department groups, and each group holds its CanceledItemsDep rows. Each row
 * repeats its own depId and curr, so a flat list of rows keeps the keys needed to regroup it.
 */
namespace ERS_Model
{
    public class CanceledItemByDepartmentWithCurrency
    {
        public string curr { get; set; }
        public CanceledItemByDepartment[] canceledItemsByDep { get; set; }
    }

    public class CanceledItemByDepartment  {
        public int depId { get; set; }
        public Department department { get; set; }
        public CanceledItemsDep[] items { get; set; }
    }


    public class CanceledItemsDep
    {
        public int depId { get; set; }
        public int itemId { get; set; }
        public string name1 { get; set; }
        public string name2 { get; set; }
        public string name3 { get; set; }
        public string itemcode { get; set; }
        public string curr { get; set; }
        public decimal qty { get; set; }
        public decimal amount1 { get; set; }
        public decimal amount2 { get; set; }
        public string sEditBy { get; set; }

    }
}
