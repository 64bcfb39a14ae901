/*
 * Dialog-styled screen that asks which paper to print on and hands the choice back to the activity
 * that started it. OnCreate fills the paper spinner with the same list as OptionsActivity and
 * shows the default paper name read from ebsDefaultPaper.txt. The two radio handlers keep only one
 * choice checked and enable the spinner only for the custom choice. Print returns Result.Ok with
 * the extras "print_status" and "print_paper"; Cancel finishes without setting a result.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;


using System.IO;

namespace ObdeVel
{
    [Activity(Label = "Print", Theme = "@android:style/Theme.Dialog")]
    public class PrintToServerPrinterActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.PrintToServerPrinter);

            string[] cbo_printingMedia = new string[]
            {
                "A4 Paper","A5 Paper", "Slip Paper",
                "A4 Paper with Cash Receipt Info","A5 Paper with Cash Receipt Info",
                "A4 Paper with Last Remaining Balance","A5 Paper with Last Remaining Balance",
                "Slip Paper with Last Remaining Balance"
            };

            Spinner cboPrintingMedia = FindViewById<Spinner>(Resource.Id.spn_NamePrintPaperSize);
            var adapterprintmedia = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerDropDownItem, cbo_printingMedia);
            cboPrintingMedia.Adapter = adapterprintmedia;

            RadioButton rbt_PrintPaper_Default = FindViewById<RadioButton>(Resource.Id.rbt_PrintPaper_Default);
            // Checked is set before the handler is attached, so the handler does not run here and
            // the spinner keeps whatever Enabled state the layout gives it.
            rbt_PrintPaper_Default.Checked = true;
            rbt_PrintPaper_Default.CheckedChange += Rbt_DefaultPaper_CheckedChange;

            RadioButton rbt_PrintPaper_Customize = FindViewById<RadioButton>(Resource.Id.rbt_PrintPaper_Customize);
            rbt_PrintPaper_Customize.Checked = false;
            rbt_PrintPaper_Customize.CheckedChange += Rbt_AnotherPaper_CheckedChange;

            TextView lbl_NmaePrintPaperSize_Default = FindViewById<TextView>(Resource.Id.lbl_NmaePrintPaperSize_Default);
            var documents = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            var path_defaultPaper = System.IO.Path.Combine(documents, "ebsDefaultPaper.txt");
            // The placeholder stays when the file is missing, unreadable or not split into exactly
            // two fields.
            lbl_NmaePrintPaperSize_Default.Text = "- No Default Paper -";
            try
            {
                using (var stream = File.Open(path_defaultPaper, FileMode.Open, FileAccess.Read))
                {
                    using (var streamReader = new StreamReader(stream))
                    {
                        string read_print_content = string.Empty;
                        read_print_content = streamReader.ReadToEnd();
                        string[] s_data = read_print_content.Split('|');
                        if (s_data.Length == 2)
                        {
                            // The second field is the paper name: "2|Slip Paper" shows "Slip
                            // Paper", and this label text is what Print returns for the default
                            // choice.
                            lbl_NmaePrintPaperSize_Default.Text = s_data[1];
                        }
                    }
                }
            }
            catch
            {
                lbl_NmaePrintPaperSize_Default.Text = "- No Default Paper -";
            }


            Button btnPrint = FindViewById<Button>(Resource.Id.btn_PrintToPrinter);
            btnPrint.Click += CmdPrint_Click;

            Button btnCancel = FindViewById<Button>(Resource.Id.btn_CancelPrintToPrinter);
            btnCancel.Click += CmdCancel_Click;

        }
        private void CmdCancel_Click(object sender, System.EventArgs e)
        {
            // Finishing without SetResult gives the caller a cancelled result with no extras.
            Finish();
        }

        private void CmdPrint_Click(object sender, System.EventArgs e)
        {
            RadioButton rbt_PrintPaper_Default = FindViewById<RadioButton>(Resource.Id.rbt_PrintPaper_Default);
            RadioButton rbt_PrintPaper_Customize = FindViewById<RadioButton>(Resource.Id.rbt_PrintPaper_Customize);
            Spinner cboPrintingMedia = FindViewById<Spinner>(Resource.Id.spn_NamePrintPaperSize);

            TextView lbl_NmaePrintPaperSize_Default = FindViewById<TextView>(Resource.Id.lbl_NmaePrintPaperSize_Default);

            // Stays empty if neither radio button is checked.
            string print_paper = "";

            if (rbt_PrintPaper_Default.Checked == true)
            {
                // With no saved default this returns the placeholder "- No Default Paper -" as the
                // paper name.
                print_paper = lbl_NmaePrintPaperSize_Default.Text.Trim();
            }
            else if (rbt_PrintPaper_Customize.Checked == true)
            {
                print_paper = cboPrintingMedia.SelectedItem.ToString().Trim();
            }

            // The class only addresses the intent; SetResult hands it back to whichever activity
            // started this one for a result.
            Intent myIntent = new Intent(this, typeof(CashReceiveActivity));
            myIntent.PutExtra("print_status", "OK");
            myIntent.PutExtra("print_paper", print_paper);

            SetResult(Result.Ok, myIntent);
            Finish();
        }

        /// <summary>
        /// When checked, unchecks the default button and enables the spinner; that unchecking fires
        /// the other handler with IsChecked false, which does nothing, so the two handlers do not
        /// loop.
        /// </summary>
        private void Rbt_AnotherPaper_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            RadioButton rbt_PrintPaper_Default = FindViewById<RadioButton>(Resource.Id.rbt_PrintPaper_Default);
            Spinner cboPrintingMedia = FindViewById<Spinner>(Resource.Id.spn_NamePrintPaperSize);

            if (e.IsChecked)
            {
                rbt_PrintPaper_Default.Checked = false;
                cboPrintingMedia.Enabled = true;
            }
        }

        /// <summary>
        /// Mirror of the custom handler: checking default unchecks custom and disables the spinner,
        /// and the unchecked event is ignored.
        /// </summary>
        private void Rbt_DefaultPaper_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            RadioButton rbt_PrintPaper_Customize = FindViewById<RadioButton>(Resource.Id.rbt_PrintPaper_Customize);
            Spinner cboPrintingMedia = FindViewById<Spinner>(Resource.Id.spn_NamePrintPaperSize);

            if (e.IsChecked)
            {
                rbt_PrintPaper_Customize.Checked = false;
                cboPrintingMedia.Enabled = false;
            }
        }

        /// <summary>
        /// Derives the state from both buttons at once; if both are checked, the default choice
        /// wins and the spinner is disabled.
        /// </summary>
        private void Rbt_PrinterPaper_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            RadioButton rbt_PrintPaper_Default = FindViewById<RadioButton>(Resource.Id.rbt_PrintPaper_Default);
            RadioButton rbt_PrintPaper_Customize = FindViewById<RadioButton>(Resource.Id.rbt_PrintPaper_Customize);
            Spinner cboPrintingMedia = FindViewById<Spinner>(Resource.Id.spn_NamePrintPaperSize);

            if (rbt_PrintPaper_Default.Checked == true)
            {
                rbt_PrintPaper_Customize.Checked = false;
                cboPrintingMedia.Enabled = false;
            }
            else if (rbt_PrintPaper_Customize.Checked == true)
            {
                rbt_PrintPaper_Default.Checked = false;
                cboPrintingMedia.Enabled = true;
            }

        }
    }
}
