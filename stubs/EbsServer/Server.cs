// Replaces the app's server (which is not to be had): answers the app's requests on
// http://127.0.0.1:7100/ from the data file (README.md, "Stand-ins and replacements").
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using EBS_Standard_Library;
using Newtonsoft.Json;

namespace EbsServer
{
    public sealed class Server : IDisposable
    {
        internal const string Prefix = "http://127.0.0.1:7100/";

        private readonly ServerData data;
        private readonly TextWriter printer;
        private readonly HttpListener listener;
        private readonly Thread thread;
        private bool disposed;

        private Server(ServerData data, TextWriter printer)
        {
            this.data = data;
            this.printer = printer;
            listener = new HttpListener();
            listener.Prefixes.Add(Prefix);
            thread = new Thread(Serve) { IsBackground = true, Name = "EbsServer" };
        }

        /// <summary>
        /// Loads the data file, listens, and serves on a background thread until Dispose.
        /// Printouts go to printer, or to the standard output when it is null.
        /// </summary>
        public static Server Start(string dataPath, TextWriter printer = null)
        {
            if (dataPath == null) throw new ArgumentNullException(nameof(dataPath));
            var server = new Server(ServerData.Load(dataPath), printer ?? Console.Out);
            server.listener.Start();
            server.thread.Start();
            return server;
        }

        /// <summary>Stops listening and waits for the serving thread, so another Start may follow.</summary>
        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            listener.Close();
            // On Linux, Close does not always release a thread blocked in GetContext; the serving
            // thread is a background one, so it is not waited for longer.
            thread.Join(2000);
        }

        // One request at a time, so the data needs no locking.
        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    if (!listener.IsListening) return; // Dispose closed the listener
                    continue;
                }

                try
                {
                    Handle(context.Request, context.Response);
                }
                catch (ObjectDisposedException)
                {
                    // HttpListener answered this request itself (e.g. 411 for a POST without length).
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("EbsServer: " + context.Request.HttpMethod + " " + context.Request.Url + ": " + e);
                    try { Answer(context.Response, 500, null); } catch { /* the answer was already under way */ }
                }
                finally
                {
                    try { context.Response.Close(); } catch { /* the client is gone */ }
                }
            }
        }

        private void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            string[] path = request.Url.AbsolutePath
                .Split('/', StringSplitOptions.RemoveEmptyEntries)
                .Select(Uri.UnescapeDataString)
                .ToArray();
            bool get = request.HttpMethod == "GET";
            bool post = request.HttpMethod == "POST";

            if (path.Length < 2 || !Is(path[0], "api"))
            {
                Answer(response, 404, null);
                return;
            }
            string resource = path[1].ToLowerInvariant();

            if (get && path.Length == 2)
            {
                object list = resource switch
                {
                    "programoption" => data.programoption,
                    "user" => data.user,
                    "itemgroup" => data.itemgroup,
                    "pricetype" => data.pricetype,
                    "item" => data.item,
                    "customer" => data.customer,
                    "saleperson" => data.saleperson,
                    _ => null,
                };
                Answer(response, list == null ? 404 : 200, list);
                return;
            }

            if (resource == "salevoucher")
            {
                if (get && path.Length == 3)
                {
                    var voucher = data.Voucher(path[2]);
                    Answer(response, voucher == null ? 404 : 200, voucher);
                    return;
                }
                if (get && path.Length == 7)
                {
                    // M{counter}/{year}/{month}/{day}/{userid}
                    if (!TryDate(path[3], path[4], path[5], out DateTime day))
                    {
                        Answer(response, 404, null);
                        return;
                    }
                    Answer(response, 200, data.VouchersOf(path[2], day, path[6]));
                    return;
                }
                if (post && path.Length == 2)
                {
                    SaleVoucher posted = ReadBody<SaleVoucher>(request);
                    if (posted == null || (string.IsNullOrEmpty(posted.voucherid) && string.IsNullOrEmpty(posted.counter)))
                    {
                        Answer(response, 400, null);
                        return;
                    }
                    Answer(response, 200, data.Save(posted));
                    return;
                }
            }

            if (resource == "print" && post && path.Length == 2)
            {
                PrintRequest print = ReadBody<PrintRequest>(request);
                if (print == null)
                {
                    Answer(response, 400, null);
                    return;
                }
                var voucher = print.voucherid == null ? null : data.Voucher(print.voucherid);
                if (voucher == null)
                {
                    Answer(response, 404, null);
                    return;
                }
                printer.Write(VoucherPrintout.Text(voucher, print.paper ?? ""));
                printer.Flush();
                Answer(response, 200, print);
                return;
            }

            Answer(response, 404, null);
        }

        private sealed class PrintRequest
        {
            public string voucherid { get; set; }
            public string paper { get; set; }
        }

        private static bool Is(string segment, string name) => string.Equals(segment, name, StringComparison.OrdinalIgnoreCase);

        private static bool TryDate(string year, string month, string day, out DateTime date)
        {
            date = default;
            if (!int.TryParse(year, out int y) || !int.TryParse(month, out int m) || !int.TryParse(day, out int d))
                return false;
            if (y < 1 || y > 9999 || m < 1 || m > 12 || d < 1 || d > DateTime.DaysInMonth(y, m))
                return false;
            date = new DateTime(y, m, d);
            return true;
        }

        /// <summary>The body as T; null when it is empty or not JSON of that shape.</summary>
        private static T ReadBody<T>(HttpListenerRequest request) where T : class
        {
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            try
            {
                return JsonConvert.DeserializeObject<T>(body);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        /// <summary>Answers with the status and, unless value is null, value as JSON.</summary>
        private static void Answer(HttpListenerResponse response, int status, object value)
        {
            response.StatusCode = status;
            if (value == null) return;
            byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value));
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
