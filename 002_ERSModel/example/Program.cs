// Uses ERS_Model's logic on values set here and prints the results as JSON.
using System;
using System.Linq;
using ERS_Model;
using Newtonsoft.Json;

// Period: setting periodID fills startDate and endDate from today's date; 10 is no code, so the
// dates set before it stay.
var periods = Enumerable.Range(0, 11).Select(code =>
{
    var p = new Period { startDate = new DateTime(2020, 1, 1), endDate = new DateTime(2020, 1, 31) };
    p.periodID = code;
    return new { p.periodID, p.startDate, p.endDate };
});

var muu = new MUU { muuId = 1, muuName = "piece", mubName = "box", weightPerMub = 12 };

var sold = new SoldItem { itemId = 7, name1 = "Tea", qty = 4, amount = 100, deduction = 15, commission = 5 };

// Clone is shallow: the copy shares item and voucherItemModifies; value fields are its own.
var line = new VoucherItem
{
    vItemId = 1, item = new Item { itemId = 7, name1 = "Tea" }, qty = 2, price = 25,
    voucherItemModifies = new[] { new VoucherItemModify { vItemId = 1, lineId = 1, name = "no sugar" } }
};
var copy = (VoucherItem)line.Clone();
copy.qty = 1;
copy.item.name1 = "Green tea";

Console.WriteLine(JsonConvert.SerializeObject(new
{
    today = DateTime.Today,
    periods,
    muu.relationUnit,
    soldItemTotal = sold.total,
    clone = new
    {
        originalQty = line.qty, copyQty = copy.qty,
        sameItem = ReferenceEquals(line.item, copy.item), originalItemName = line.item.name1,
        sameModifies = ReferenceEquals(line.voucherItemModifies, copy.voucherItemModifies)
    }
}, new JsonSerializerSettings { Formatting = Formatting.Indented, DateFormatString = "yyyy-MM-dd HH:mm:ss" }));
