/*
 * Shows the stored license's status, expiry date and remaining days, and opens the key-entry
 * screen for renewal. OnCreate reads the license through the shared reader and works out the
 * remaining days from the install date and the licensed day count. It then fills three text views
 * with the results. If the reader returns null, the views keep their layout defaults. The action
 * bar's home button closes the activity.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;

namespace ObdeVel
{
    [Activity( Label = "Licensing" )]
    public class LicenseInfoActivity : Activity
    {
        protected override void OnCreate( Bundle savedInstanceState )
        {
            base.OnCreate( savedInstanceState );

            SetContentView( Resource.Layout.LicenceLayout );

            TextView txtStatus      = FindViewById<TextView>( Resource.Id.licTxtStatus );
            TextView txtExpiryDate  = FindViewById<TextView>( Resource.Id.licTxtExpire );
            TextView txtDaysLeft    = FindViewById<TextView>( Resource.Id.licTxtDayLeft );

            var renewButton         = FindViewById<Button>( Resource.Id.licInfo_Renew_Button );

            // Enabling home-as-up shows a back arrow, and selecting it arrives in
            // OnOptionsItemSelected as Android.Resource.Id.Home.
            ActionBar.SetHomeButtonEnabled( true );
            ActionBar.SetDisplayHomeAsUpEnabled( true );

            renewButton.SetAllCaps( false );
            renewButton.SetBackgroundColor( Color.DarkGreen );
            renewButton.SetTextColor( Color.White );


            // Show License Information
            var licenseInfo = ERS_Mobile.Shared.CommonFunctions.ReadLicenseFile();

            if ( licenseInfo != null )
            {
                // Despite its name, this holds the whole days elapsed since installation,
                // truncated by TimeSpan.Days; 10 days 23 hours gives 10.
                var daysLeft        = ( (TimeSpan)( System.DateTime.Now - licenseInfo.installedDate ) ).Days;

                // Remaining days: with licenseDays 30 and 10 elapsed this is 20, and it drops to
                // zero or below once the license has run out.
                var licenseDays     = licenseInfo.licenseDays - daysLeft;

                string strDays      = licenseDays + " day" + ( licenseDays > 1 ? "s" : "" );

                // The expiry is counted forward from today by the remaining days, so 20 remaining
                // shows today's date plus 20.
                var expiryDate      = System.DateTime.Now.AddDays( (int)licenseDays );

                txtExpiryDate.Text  = expiryDate.ToShortDateString();
                // Status turns "inactive" as soon as remaining days reach zero.
                txtStatus.Text      = licenseDays > 0 ? "active" : "inactive";
                txtDaysLeft.Text    = strDays;
            }

            renewButton.Click += ( s, e ) =>
            {
                this.StartActivity( new Intent( Application.Context, typeof( LicenseValidationActivity ) ).PutExtra( "ShowEntry", true ) );
            };
        }

        /// <summary>
        /// Options item selected.
        /// </summary>
        /// <returns><c>true</c>, if item selected was optionsed, <c>false</c> otherwise.</returns>
        /// <param name="item">Item.</param>
        public override bool OnOptionsItemSelected( IMenuItem item )
        {
            switch ( item.ItemId )
            {
                // This is the id sent by the up arrow enabled in OnCreate; finishing closes this
                // screen.
                case Android.Resource.Id.Home:      //Back      
                    Finish();
                    return true;
            }
            return base.OnOptionsItemSelected( item );
        }
    }
}
