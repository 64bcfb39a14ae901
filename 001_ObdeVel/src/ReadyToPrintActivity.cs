/*
 * Lists paired Bluetooth devices that accept a serial RFCOMM connection and prints the current
 * sale voucher as plain text to the one the user picks. Load_Connected_Printers probes each bonded
 * device on a pool thread and adds one radio button per reachable device on the UI thread, keeping
 * Print and Refresh disabled until it ends. Print finds the device by the checked button's text,
 * formats the voucher named by the "VoucherID" intent extra through Receipt_Text, prefixes an
 * alignment command and writes the bytes over a new socket. Back and Start New Sale both open
 * SalesActivity, and the bitmap helpers fill the dots bit set.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Bluetooth;
using Android.Graphics;
using ZXing;

using Java.IO;
using Java.Util;

namespace ObdeVel
{
    [Activity(Label = "ReadyToPrintActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class ReadyToPrintActivity : Activity
    {
        string PaperWidth = "80mm";

        Handler mHandler;

        /// <summary>
        /// Filled by convertBitmap; dots holds one bit per pixel in row-major order, set where the
        /// pixel is dark.
        /// </summary>
        int mWidth;
        int mHeight;
        string mStatus;
        Java.Util.BitSet dots;

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            mHandler = new Android.OS.Handler();

            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.ReadyToPrint);


            Button btnStartNewSale = FindViewById<Button>(Resource.Id.btnStartNewSale);
            btnStartNewSale.Click += CmdStartNewSale_Click;

            // Print and Refresh are disabled inside this call until probing ends, so their
            // handlers attached below cannot run against a half-built list.
            Load_Connected_Printers();

            Button cmdPrintToPrinter = FindViewById<Button>(Resource.Id.btnPrintToBluetoothPrinter);
            cmdPrintToPrinter.Click += CmdPrintToPrinter_Click;

            Button cmdRefreshPrinter = FindViewById<Button>(Resource.Id.btnRefreshBluetoothPrinter);
            cmdRefreshPrinter.Click += CmdRefreshPrinter_Click;
        }

        private void CmdRefreshPrinter_Click(object sender, System.EventArgs e)
        {
            Load_Connected_Printers();
        }

        private void CmdPrintToPrinter_Click(object sender, System.EventArgs e)
        {
            RadioGroup radConnectedPrinters = FindViewById<RadioGroup>(Resource.Id.rbt_Printers);
            // Print is enabled only after at least one reachable printer was added and checked, so
            // CheckedRadioButtonId names a real button here.
            RadioButton rb = FindViewById<RadioButton>(radConnectedPrinters.CheckedRadioButtonId);
            string curr_deviceName = rb.Text;

            Java.IO.InputStream inputStream = null;
            using System.IO.Stream istream = Assets.Open("abc.jpg");

            // First throws if no bonded device has that name any more, e.g. after it was unpaired
            // since the list was built; Connect then blocks until the link is up or throws.
            BluetoothDevice device = BluetoothAdapter.DefaultAdapter.BondedDevices.First(d => d.Name == curr_deviceName);
            BluetoothSocket socket = device.CreateRfcommSocketToServiceRecord(Java.Util.UUID.FromString("00001101-0000-1000-8000-00805F9B34FB"));
            socket.Connect();
            // ESC a 0: left aligned.
            byte[] receipt = System.Text.Encoding.UTF8.GetBytes(setValueToPrint(Receipt_Text(SalesActivity.Load_Voucher(Intent.GetStringExtra("VoucherID"))), new byte[] { 0x1B, 0x61, 0x00 }));
            // The alignment bytes are all below 0x80, so turning them into a string and back
            // through UTF-8 leaves them unchanged, and the printer receives the command before the
            // receipt text.
            socket.OutputStream.Write(receipt, 0, receipt.Length);
            socket.Close();
        }

        /// <summary>
        /// The voucher as receipt lines: id, date, each item with qty, price and amount, then the
        /// total, discount, received and change.
        /// </summary>
        private string Receipt_Text(EBS_Standard_Library.SaleVoucher voucher)
        {
            // With 2 price decimals this is "N2", so 1234.5 prints as "1,234.50" under the device
            // culture's grouping and separators.
            string price_format = "N" + Public_Variables.public_price_dec_places.ToString();
            // A voucher without cash receipts sums as zero for discount, received and change
            // instead of throwing on null.
            var cash = voucher.cashReceive ?? new EBS_Standard_Library.CashReceive[0];
            var text = new System.Text.StringBuilder();
            text.AppendLine("Voucher : " + voucher.voucherid);
            text.AppendLine("Date : " + voucher.invdate.ToShortDateString());
            foreach (var line in voucher.voucherDetail)
            {
                // E.g. qty 2 with 0 qty decimals and price 1.5 with 2 price decimals gives "Tea  2
                // x 1.50 = 3.00".
                text.AppendLine(line.item_name + "  " + line.qty.ToString("N" + Public_Variables.public_qty_dec_places.ToString()) + " x " + line.price.ToString(price_format) + " = " + line.lineamount.ToString(price_format));
            }
            // The total is recomputed from the line amounts rather than read from a voucher field.
            text.AppendLine("Total : " + voucher.voucherDetail.Sum(d => d.lineamount).ToString(price_format));
            // Voucher discount plus every cash receipt's discount: 5 plus receipts of 1 and 2
            // prints "8.00" with N2.
            text.AppendLine("Discount : " + (voucher.discount_amount + cash.Sum(c => c.discount)).ToString(price_format));
            text.AppendLine("Received : " + cash.Sum(c => c.receive).ToString(price_format));
            text.AppendLine("Change : " + cash.Sum(c => c.change_given).ToString(price_format));
            return text.ToString();
        }


        /// <summary>
        /// Records the bitmap size, fills dots and returns "ok" even when the scan stopped early,
        /// since convertArgbToGrayscale catches everything.
        /// </summary>
        public String convertBitmap(Android.Graphics.Bitmap inputBitmap)
        {

            mWidth = inputBitmap.Width;
            mHeight = inputBitmap.Height;

            convertArgbToGrayscale(inputBitmap, mWidth, mHeight);
            mStatus = "ok";
            return mStatus;
        }
        /// <summary>
        /// Outer loop walks rows and inner loop walks columns, so GetPixel(y, x) is (column, row)
        /// and bit k equals row * width + column; any exception stops the scan and leaves only the
        /// bits set so far.
        /// </summary>
        private void convertArgbToGrayscale(Android.Graphics.Bitmap bmpOriginal, int width, int height)
        {
            int pixel;
            int grey;
            int k = 0;
            int alpha;
            int red;
            int green;
            int blue;

            dots = new BitSet();
            try
            {
                for (int x = 0; x < height; x++)
                {
                    for (int y = 0; y < width; y++)
                    {
                        //Get the RGB pixels out of the packed ARGB value
                        pixel = bmpOriginal.GetPixel(y, x);
                        // Masking after each shift keeps just 8 bits, so the alpha byte and sign
                        // extension of the packed int never reach a channel; alpha is not used at
                        // all.
                        red = (pixel >> 16) & 0xFF;
                        green = (pixel >> 8) & 0xFF;
                        blue = pixel & 0xFF;
                        grey = (int)(0.299 * red + 0.587 * green + 0.114 * blue);
                        blue = grey;
                        green = grey;
                        red = grey;
                        // Red now holds the weighted grey, so this tests luminance: pure blue
                        // (0,0,255) gives 29 and becomes a dot, pure red (255,0,0) gives 76 and
                        // does not.
                        if (red < 55)
                        {
                            dots.Set(k);
                        }
                        k++;
                    }

                }

            }
            catch (System.Exception e) { }
        }

        /// <summary>
        /// Widens each byte to a char without decoding, so byte 0xE9 becomes U+00E9.
        /// </summary>
        private char[] GetCharFromByteArray(byte[] b)
        {
            char[] c = new char[b.Length];
            for (int i = 0; i < b.Length; i++)
            {
                c[i] = (char)b[i];
            }
            return c;
        }

        private string GetUnicodeString(string text)
        {
            // ASCII encoding turns every non-ASCII character into '?', so the result equals the
            // input only for ASCII text.
            return System.Text.Encoding.UTF8.GetString(System.Text.Encoding.ASCII.GetBytes(text));
        }

        public static string setValueToPrint(string string_value, byte[] align_value)
        {
            return applyParametersToPrinter(string_value, align_value);
        }

        /// <summary>
        /// Converts the command bytes to a Java string and puts them before the text.
        /// </summary>
        public static string applyParametersToPrinter(string data, byte[] param)
        {
            Java.Lang.String appended_string = new Java.Lang.String(param);
            return Java.Lang.String.ValueOf(appended_string) + data;
        }

        /// <summary>
        /// Called from OnCreate and the refresh button. The connection attempts block, so they run
        /// off the UI thread, and the buttons are added on it; print and refresh wait till the end.
        /// </summary>
        private void Load_Connected_Printers()
        {
            RadioGroup radConnectedPrinters = FindViewById<RadioGroup>(Resource.Id.rbt_Printers);
            // Clearing the group first keeps a refresh from stacking a second set of buttons on
            // the old ones.
            radConnectedPrinters.RemoveAllViews();
            radConnectedPrinters.ClearCheck();
            FindViewById<Button>(Resource.Id.btnPrintToBluetoothPrinter).Enabled = false;
            FindViewById<Button>(Resource.Id.btnRefreshBluetoothPrinter).Enabled = false;

            System.Threading.ThreadPool.QueueUserWorkItem(o =>
            {
                // A device without Bluetooth has no adapter, and so no devices.
                var bldevices = BluetoothAdapter.DefaultAdapter?.BondedDevices;
                bool blnLoadPrinter = false;
                if (bldevices != null)
                {
                    if (bldevices.Count > 0)
                    {


                        blnLoadPrinter = true;

                        bool blnPrinterFound = false;

                        for (int i = 0; i < bldevices.Count; i++)
                        {
                            // Devices whose class is 0x020C get no connect attempt and no button.
                            if ((int)bldevices.ElementAt<BluetoothDevice>(i).BluetoothClass.DeviceClass != 0x020C)
                            {
                                //instantiate (open) the client socket for this device, but don't attempt to connect
                                BluetoothSocket socket = null;

                                //Standard SerialPortService ID 
                                Java.Util.UUID uuid = Java.Util.UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");
                                socket = bldevices.ElementAt<BluetoothDevice>(i).CreateRfcommSocketToServiceRecord(uuid);

                                Boolean b = false;
                                try
                                {
                                    //attempt to connect and need to wrap it inside try/catch since it's a blocking call
                                    socket.Connect();
                                    b = socket.IsConnected;
                                }
                                catch
                                {
                                    b = false;
                                } // if connected, IsConnected should be true

                                if (b)
                                {
                                    blnPrinterFound = true;

                                    // The loop variable i keeps changing while the posted lambda
                                    // waits for the UI thread, so this per-iteration copy makes
                                    // each button use its own device.
                                    int device_index = i;
                                    RunOnUiThread(() =>
                                    {
                                        RadioButton btnDevice = new RadioButton(this);
                                        // The third device (i = 2) gets id 1000003; ids start at
                                        // 1000001, the same as the placeholder, which is only
                                        // added when no device button was.
                                        btnDevice.Id = 1000000 + (device_index + 1);
                                        btnDevice.Text = bldevices.ElementAt(device_index).Name;

                                        btnDevice.SetTextSize(Android.Util.ComplexUnitType.Pt, 8f);
                                        btnDevice.SetTextColor(Android.Graphics.Color.Black);
                                        btnDevice.Enabled = true;
                                        radConnectedPrinters.AddView(btnDevice);


                                        // The first device that answers starts checked, so print
                                        // always has a printer.
                                        if (radConnectedPrinters.CheckedRadioButtonId == -1)
                                        {
                                            btnDevice.Checked = true;
                                        }
                                    });
                                }
                                socket.Close();
                                socket.Dispose();
                                //don't forget to disconnect the socket since we're just testing connections here
                            }
                            // blnPrinterFound never goes back to false, so after the loop this is
                            // true if any device connected and false if every device was skipped
                            // or failed.
                            blnLoadPrinter = blnPrinterFound;
                        }
                    }
                    else
                    {
                        blnLoadPrinter = false;
                    } // no devices found
                }
                else
                {
                    blnLoadPrinter = false;
                } //BluetoothAdapter is not supported anywhere

                // Posted from the same thread after every per-device post, so it runs once all
                // radio buttons are in place.
                RunOnUiThread(() =>
                {
                    if (blnLoadPrinter == false)
                    {
                        RadioButton btnPrinter = new RadioButton(this);
                        // Disabled, so it can never be checked, and Print stays off while it is
                        // shown.
                        btnPrinter.Id = 1000001;
                        btnPrinter.Text = "Printers are not connected!";
                        btnPrinter.SetTextSize(Android.Util.ComplexUnitType.Pt, 8f);
                        btnPrinter.SetTextColor(Android.Graphics.Color.Red);
                        btnPrinter.Enabled = false;
                        radConnectedPrinters.AddView(btnPrinter);

                        Button cmdPrintToPrinter = FindViewById<Button>(Resource.Id.btnPrintToBluetoothPrinter);
                        cmdPrintToPrinter.Enabled = false;
                    }
                    else
                    {
                        Button cmdPrintToPrinter = FindViewById<Button>(Resource.Id.btnPrintToBluetoothPrinter);
                        cmdPrintToPrinter.Enabled = true;
                    }
                    // Refresh comes back in both outcomes so the user can probe again.
                    FindViewById<Button>(Resource.Id.btnRefreshBluetoothPrinter).Enabled = true;
                });
            });
        }

        /// <summary>
        /// Shared by back and Start New Sale; back does not call base, so this activity is not
        /// finished by the default back behaviour.
        /// </summary>
        private void Goto_SaleActivity()
        {
            Intent myIntent = new Intent(this, typeof(SalesActivity));
            this.StartActivity(myIntent);
        }

        public override void OnBackPressed()
        {
            Goto_SaleActivity();
        }

        private void CmdStartNewSale_Click(object sender, System.EventArgs e)
        {
            Goto_SaleActivity();
        }
    }
}
