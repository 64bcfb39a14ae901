// Replaces the app's server (which is not to be had): the data it serves, read from the data file,
// and the sale vouchers, which it keeps in memory and numbers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using EBS_Standard_Library;
using Newtonsoft.Json;

namespace EbsServer
{
    /// <summary>
    /// The lists of the data file. The vouchers start from the file; saved ones are kept only
    /// here, the file is never written.
    /// </summary>
    internal sealed class ServerData
    {
        public List<ProgramOption> programoption { get; set; } = new List<ProgramOption>();
        public List<User> user { get; set; } = new List<User>();
        public List<ItemGroup> itemgroup { get; set; } = new List<ItemGroup>();
        public List<PriceType> pricetype { get; set; } = new List<PriceType>();
        public List<Item> item { get; set; } = new List<Item>();
        public List<Customer> customer { get; set; } = new List<Customer>();
        public List<SalePerson> saleperson { get; set; } = new List<SalePerson>();
        public List<SaleVoucher> salevoucher { get; set; } = new List<SaleVoucher>();

        public static ServerData Load(string path)
        {
            var data = JsonConvert.DeserializeObject<ServerData>(File.ReadAllText(path))
                ?? throw new InvalidDataException("The data file " + path + " holds no data.");
            // A list the file leaves out or sets to null is empty.
            data.programoption ??= new List<ProgramOption>();
            data.user ??= new List<User>();
            data.itemgroup ??= new List<ItemGroup>();
            data.pricetype ??= new List<PriceType>();
            data.item ??= new List<Item>();
            data.customer ??= new List<Customer>();
            data.saleperson ??= new List<SalePerson>();
            data.salevoucher ??= new List<SaleVoucher>();
            return data;
        }

        /// <summary>The vouchers of one counter ("MA") and login whose invdate falls on that day.</summary>
        public List<SaleVoucher> VouchersOf(string counter, DateTime day, string loginid)
        {
            return salevoucher
                .Where(v => v.counter == counter && v.loginid == loginid && v.invdate.Date == day.Date)
                .ToList();
        }

        public SaleVoucher Voucher(string voucherid)
        {
            return salevoucher.FirstOrDefault(v => v.voucherid == voucherid);
        }

        /// <summary>
        /// Saves a posted voucher. Without a voucherid it is new: it gets the counter's next id and
        /// today's date. With an id it replaces the voucher of that id, or is added under that id.
        /// </summary>
        public SaleVoucher Save(SaleVoucher posted)
        {
            if (string.IsNullOrEmpty(posted.voucherid))
            {
                if (string.IsNullOrEmpty(posted.counter))
                    throw new ArgumentException("A new voucher needs its counter.");
                posted.voucherid = NextId(posted.counter);
                posted.invdate = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Unspecified);
                salevoucher.Add(posted);
                return posted;
            }

            int index = salevoucher.FindIndex(v => v.voucherid == posted.voucherid);
            if (index >= 0)
                salevoucher[index] = posted;
            else
                salevoucher.Add(posted);
            return posted;
        }

        /// <summary>"MA" gives "MA-{n}", n one past the highest n among the ids "MA-..." (so "MA-1" first).</summary>
        private string NextId(string counter)
        {
            string prefix = counter + "-";
            int highest = 0;
            foreach (var v in salevoucher)
            {
                if (v.voucherid != null && v.voucherid.StartsWith(prefix, StringComparison.Ordinal)
                    && int.TryParse(v.voucherid.Substring(prefix.Length), NumberStyles.None, CultureInfo.InvariantCulture, out int n)
                    && n > highest)
                {
                    highest = n;
                }
            }
            return prefix + (highest + 1).ToString(CultureInfo.InvariantCulture);
        }
    }
}
