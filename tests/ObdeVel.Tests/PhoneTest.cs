using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using Device;
using EbsServer;
using Newtonsoft.Json;
using Xunit;

namespace ObdeVel.Tests
{
    /// <summary>
    /// Each test gets a fresh server replacement from the shipped data file, and a fresh phone
    /// with a documents folder of its own that points the app at this machine.
    /// </summary>
    public abstract class PhoneTest : IDisposable
    {
        protected readonly StringWriter printer = new StringWriter();
        protected readonly Server server;
        protected readonly string home = Directory.CreateTempSubdirectory("phone").FullName;
        protected Phone phone;
        protected string screen;

        protected PhoneTest()
        {
            Environment.SetEnvironmentVariable("HOME", home);
            File.WriteAllText(Path.Combine(home, "ServerComputerName.txt"), "127.0.0.1");
            server = Server.Start(Path.Combine(AppContext.BaseDirectory, "data.json"), printer);
        }

        public void Dispose()
        {
            server.Dispose();
        }

        protected string Start()
        {
            phone = new Phone();
            return screen = Checked(phone.Start());
        }

        protected string Run(params string[] commands)
        {
            foreach (var command in commands)
            {
                screen = Checked(phone.Run(command));
            }
            return screen;
        }

        /// <summary>
        /// A "**" line is an exception the app threw or a command the phone refused: the test fails.
        /// </summary>
        static string Checked(string screen)
        {
            Assert.DoesNotContain("\n** ", screen);
            return screen;
        }

        protected string Login(string user = "admin", string password = "admin123")
        {
            Start();
            return Run("type txt_UserName " + user, "type txt_Password " + password, "tap CmdLoginOk");
        }

        /// <summary>
        /// From the main menu to the voucher list of that day.
        /// </summary>
        protected string Vouchers(string day)
        {
            return Run("tap MainLayout_Vouchers", "tap txt_startDate_in_VoucherList",
                "date datepicker_in_Custom_DateSelect_Layout " + day, "tap CmdSelectDateOk");
        }

        /// <summary>
        /// A new sale of one Cola at the retail price 600, saved: the phone is on the cash
        /// receive screen of voucher MA-4.
        /// </summary>
        protected string SaleOfOneCola()
        {
            Login();
            return Run("tap MainLayout_Sale", "row recycler_view_for_sale 0", "tap SaveLayout");
        }

        /// <summary>
        /// The text of the view NAME on the screen: its line reads NAME Type "text" ...
        /// </summary>
        protected string Text(string name)
        {
            string line = Line(name);
            return line.Substring(line.IndexOf('"') + 1, line.LastIndexOf('"') - line.IndexOf('"') - 1);
        }

        protected string Line(string name)
        {
            return screen.Split('\n').First(l => l.StartsWith(name + " "));
        }

        /// <summary>
        /// The rows bound in the list NAME: the indented lines after its line.
        /// </summary>
        protected string[] Rows(string name)
        {
            return screen.Split('\n').SkipWhile(l => !l.StartsWith(name + " ")).Skip(1)
                .TakeWhile(l => l.StartsWith("  [")).ToArray();
        }

        protected static EBS_Standard_Library.SaleVoucher Voucher(string voucherid)
        {
            using (var http = new HttpClient())
            {
                var answer = http.GetAsync("http://127.0.0.1:7100/api/salevoucher/" + voucherid).Result;
                return answer.IsSuccessStatusCode ? JsonConvert.DeserializeObject<EBS_Standard_Library.SaleVoucher>(answer.Content.ReadAsStringAsync().Result) : null;
            }
        }
    }
}
