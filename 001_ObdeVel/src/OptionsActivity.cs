/*
 * Lets the user pick a counter ID (A–Z) and a default printing paper, shows the tax, discount,
 * customer and sale-person settings held in Public_Variables, and saves the two picks to text
 * files in the app's personal folder. OnCreate fills both spinners, then
 * LoadCounterID_and_DefaultPaper restores the saved positions from ebsCounterID.txt and
 * ebsDefaultPaper.txt. CmdSaveOption_Click writes them back and copies the counter letter into
 * Public_Variables.public_machineID. Each file holds "position|text", e.g. "8|I" for counter I,
 * and PrintToServerPrinterActivity reads the same paper file. The toggle buttons are only
 * displayed; the save handler does not write them back.
 */
using System;
using System.IO;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;

namespace ObdeVel
{
    /// <summary>
    /// Orientation and screen-size changes are handled by the running activity instead of
    /// recreating it, so OnCreate (and the welcome dialog it can raise) does not run again on
    /// rotation.
    /// </summary>
    [Activity(Label = "OptionsActivity", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, Theme = "@android:style/Theme.NoTitleBar")]
    public class OptionsActivity : Activity
    {
        /// <summary>
        /// Starts MainActivity instead of calling base, so the default back behaviour of finishing
        /// this activity does not run here.
        /// </summary>
        public override void OnBackPressed()
        {
            var intent = new Intent(this, typeof(MainActivity));
            this.StartActivity(intent);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Options);

            // Position i holds the i-th letter, so the saved position 8 maps back to "I".
            string[] cbo_counter_IDs = new string[]
            {
                "A","B","C","D","E","F","G","H","I","J","K","L","M","N","O","P","Q","R","S","T","U","V","W","X","Y","Z"
            };
            Spinner cboCounterID = FindViewById<Spinner>(Resource.Id.spnCounterID);
            cboCounterID.SetSelection(8);
            var adapterAccount = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerDropDownItem, cbo_counter_IDs);
            cboCounterID.Adapter = adapterAccount;
            cboCounterID.ItemSelected += CboCounterID_ItemSelected;

            // The saved paper file stores an index into this list, and
            // PrintToServerPrinterActivity builds the same list in the same order; reordering
            // entries would make saved positions select a different paper.
            string[] cbo_printingMedia = new string[]
            {
                "A4 Paper","A5 Paper", "Slip Paper",
                "A4 Paper with Cash Receipt Info","A5 Paper with Cash Receipt Info",
                "A4 Paper with Last Remaining Balance","A5 Paper with Last Remaining Balance",
                "Slip Paper with Last Remaining Balance"
            };

            Spinner cboPrintingMedia = FindViewById<Spinner>(Resource.Id.spnDefaultPrinter);
            var adapterprintmedia = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerDropDownItem, cbo_printingMedia);
            cboPrintingMedia.Adapter = adapterprintmedia;

            Button cmdSaveOption = FindViewById<Button>(Resource.Id.btnSaveOption);
            cmdSaveOption.Click += CmdSaveOption_Click;

            // Runs after both adapters are attached, so the positions read from the files select
            // items in the filled lists.
            LoadCounterID_and_DefaultPaper();

            ToggleButton rbt_TaxWithSalePrice = FindViewById<ToggleButton>(Resource.Id.rbt_TaxWithSalePrice);
            rbt_TaxWithSalePrice.Checked = Public_Variables.TaxWithSalePrice_SPTAX;

            ToggleButton rbt_DiscountWithSalePrice = FindViewById<ToggleButton>(Resource.Id.rbt_DiscountWithSalePrice);
            rbt_DiscountWithSalePrice.Checked = Public_Variables.DiscountWithSalePrice_SPDIS;

            ToggleButton rbt_UseCustomer = FindViewById<ToggleButton>(Resource.Id.rbt_UseCustomer);
            rbt_UseCustomer.Checked = Public_Variables.Customer_SACUS;

            ToggleButton rbt_UseSalePerson = FindViewById<ToggleButton>(Resource.Id.rbt_UseSalePerson);
            rbt_UseSalePerson.Checked = Public_Variables.SalePerson_SAPER;

            TextView lblDiscounttype = FindViewById<TextView>(Resource.Id.lblDiscountTypeOption);
            // Only the exact value "p" shows percentage; any other value, null included, shows
            // Amount.
            if (Public_Variables.DiscoutTypeOption_DISTY == "p")
            {
                lblDiscounttype.Text = "Percentage (%)";
            }
            else
            {
                lblDiscounttype.Text = "Amount";
            }

            // The handler is attached without setting Checked in code, so it first runs on a user
            // change and the radio buttons keep their layout state until then.
            CheckBox chkUseBluetoothPrinter = FindViewById<CheckBox>(Resource.Id.chkUseBluetoothPrinter);
            chkUseBluetoothPrinter.CheckedChange += ChkUseBluetoothPrinter_CheckedChange;

        }

        /// <summary>
        /// Ties the two paper radio buttons to the checkbox: checked enables them and shows the
        /// label and buttons in black, unchecked disables them and greys all three.
        /// </summary>
        private void ChkUseBluetoothPrinter_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            TextView lblPrinting = FindViewById<TextView>(Resource.Id.lblPrintingPaper);
            RadioButton rbt_PrintPaper_Default = FindViewById<RadioButton>(Resource.Id.rbt_PrintPaper_Default_Option);
            RadioButton rbt_PrintPaper_Customize = FindViewById<RadioButton>(Resource.Id.rbt_PrintPaper_Customize_Option);

            rbt_PrintPaper_Default.Enabled = e.IsChecked;
            rbt_PrintPaper_Customize.Enabled = e.IsChecked;

            if (e.IsChecked)
            {
                lblPrinting.SetTextColor(Android.Graphics.Color.Black);
                rbt_PrintPaper_Default.SetTextColor(Android.Graphics.Color.Black);
                rbt_PrintPaper_Customize.SetTextColor(Android.Graphics.Color.Black);
            }
            else
            {
                lblPrinting.SetTextColor(Android.Graphics.Color.Gray);
                rbt_PrintPaper_Default.SetTextColor(Android.Graphics.Color.Gray);
                rbt_PrintPaper_Customize.SetTextColor(Android.Graphics.Color.Gray);
            }
        }

        /// <summary>
        /// Restores both spinner positions from the saved files; the counter file is read first, so
        /// if it is missing or bad the paper file is never read and the dialog below appears once.
        /// </summary>
        void LoadCounterID_and_DefaultPaper()
        {
            var documents = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            var path_counterID = System.IO.Path.Combine(documents, "ebsCounterID.txt");
            var path_defaultPaper = System.IO.Path.Combine(documents, "ebsDefaultPaper.txt");

            try
            {
                using (var stream = File.Open(path_counterID, FileMode.Open, FileAccess.Read))
                {
                    using (var streamReader = new StreamReader(stream))
                    {
                        string read_print_content = string.Empty;
                        read_print_content = streamReader.ReadToEnd();
                        // For "8|I" the split gives ["8","I"], and the first field becomes the
                        // spinner position; any other field count is ignored silently, while a
                        // non-numeric first field throws and reaches the catch.
                        string[] s_data = read_print_content.Split('|');
                        if (s_data.Length == 2)
                        {
                            Spinner spnPrintMedia = FindViewById<Spinner>(Resource.Id.spnCounterID);
                            spnPrintMedia.SetSelection(Convert.ToInt32(s_data[0]));
                        }
                    }
                }

                using (var stream = File.Open(path_defaultPaper, FileMode.Open, FileAccess.Read))
                {
                    using (var streamReader = new StreamReader(stream))
                    {
                        string read_print_content = string.Empty;
                        read_print_content = streamReader.ReadToEnd();
                        string[] s_data = read_print_content.Split('|');
                        if (s_data.Length == 2)
                        {
                            Spinner spnPrintMedia = FindViewById<Spinner>(Resource.Id.spnDefaultPrinter);
                            spnPrintMedia.SetSelection(Convert.ToInt32(s_data[0]));
                        }
                    }
                }
            }
            catch
            {
                // Any exception in either read, including a missing file on first run, ends here.
                new AlertDialog.Builder(this)
                .SetPositiveButton("OK", (sender, e) => { })
                .SetMessage("You need to select counter ID and default paper size and then click save!")
                .SetTitle("Welcome from Option")
                .Show();

            }
        }

        /// <summary>
        /// Saves the current counter and paper selections as "position|text" and updates the shared
        /// machine ID; any exception ends in the dialog.
        /// </summary>
        void CmdSaveOption_Click(object sender, EventArgs e)
        {
            Spinner cboCounterID = FindViewById<Spinner>(Resource.Id.spnCounterID);
            Spinner cboPrintMedia = FindViewById<Spinner>(Resource.Id.spnDefaultPrinter);

            var documents = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            var path_counterID = System.IO.Path.Combine(documents, "ebsCounterID.txt");
            var path_defaultPaper = System.IO.Path.Combine(documents, "ebsDefaultPaper.txt");

            try
            {
                // OpenOrCreate does not truncate, so without the delete a shorter write would
                // leave old bytes behind: "25|Z" overwritten by "3|D" would read "3|DZ".
                // File.Delete does not throw when the file is absent.
                System.IO.File.Delete(path_counterID);
                using (var stream = File.Open(path_counterID, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    using (var streamWriter = new StreamWriter(stream))
                    {
                        // SelectedItem is null when nothing is selected, which throws here and
                        // lands in the catch with no file written.
                        streamWriter.Write(cboCounterID.SelectedItemPosition.ToString() + "|"
                            + cboCounterID.SelectedItem.ToString());
                    }
                }
                // Set only after the counter file is written; if the paper write then fails, the
                // machine ID has already changed.
                Public_Variables.public_machineID = cboCounterID.SelectedItem.ToString();
                

                System.IO.File.Delete(path_defaultPaper);
                using (var stream = File.Open(path_defaultPaper, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    using (var streamWriter = new StreamWriter(stream))
                    {
                        streamWriter.Write(cboPrintMedia.SelectedItemPosition.ToString() + "|"
                            + cboPrintMedia.SelectedItem.ToString());
                    }
                }

            }
            catch
            {
                new AlertDialog.Builder(this)
                .SetPositiveButton("OK", (dialogSender, dialogArgs) => { })
                .SetMessage("This android device can't connect to server")
                .SetTitle("No Connection")
                .Show();
            }
        }

        private void CboCounterID_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
        }
    }
}
