/*
 * Collects a license key in four four-character boxes and activates it against the license
 * service. Each box upper-cases its text and moves focus forward once it holds four characters. It
 * also rechecks whether all four boxes are full before enabling Activate. Activation runs on a
 * worker task: it registers the device, posts the hyphen-joined key, and then, on the UI thread,
 * validates and stores the returned license and opens the login screen. The button stays disabled
 * from the click until an outcome branch re-enables it.
 */
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Content.PM;
using System;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using ERS_Mobile.Model;
using Android.App;
using Android.OS;
using Android.Graphics;
using Android.Runtime;
using System.Collections.Generic;
using System.Linq;
using Android.Text;
using ERS_Mobile.Component;
using ERS_Mobile.Security;
using ERS_Mobile.Shared;

namespace ObdeVel
{
    /// <summary>
    /// The listed configuration changes are handled without recreating the activity, so typed boxes
    /// and the running task's references survive rotation or keyboard changes; NoHistory keeps the
    /// screen off the back stack.
    /// </summary>
    [Activity( Theme = "@android:style/Theme.Light.NoTitleBar.Fullscreen", ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize,
        NoHistory = true )]
    public class LicenseValidationActivity : Activity
    {

        #region  Variables
        #endregion       

        /// <summary>
        /// On create.
        /// </summary>
        /// 
        protected override void OnCreate( Bundle savedInstanceState )
        {
            base.OnCreate( savedInstanceState );
            SetContentView( Resource.Layout.LicenceLicenceCheck );

            var txtFirst            = FindViewById<EditText>( Resource.Id.licCheck_Txt_First );
            var txtSecond           = FindViewById<EditText>( Resource.Id.licCheck_Txt_Second );
            var txtThird            = FindViewById<EditText>( Resource.Id.licCheck_Txt_Third );
            var txtFourth           = FindViewById<EditText>( Resource.Id.licCheck_Txt_Fourth );
            var btnActivate         = FindViewById<Button>( Resource.Id.licCheck_Activate_Button );
            var btnCancel           = FindViewById<Button>( Resource.Id.licCheck_Cancel_Button );
            // The device id is read once, and both the registration and the license payload use
            // this captured value.
            var curDeviceId         = Public_Variables.public_current_deviceID;

            // List order is the order of key segments, both for the completeness check and for the
            // hyphen join at activation.
            var inputs  = new List<EditText>();
            inputs.Add( txtFirst );
            inputs.Add( txtSecond );
            inputs.Add( txtThird );
            inputs.Add( txtFourth );

            #region Event Binding
            txtFirst.TextChanged += ( s, e ) =>
            {
                // Reassigning Text inside SetAllCapital raises TextChanged again; the second pass
                // finds the text already upper-case and stops there.
                SetAllCapital( txtFirst );

                if ( txtFirst.Text.Length == 4 )
                    txtSecond.RequestFocus();

                // This is re-evaluated on every change so the button follows whether all four
                // boxes hold exactly four characters.
                btnActivate.Enabled = IsKeyComplete( inputs );
            };

            txtSecond.TextChanged += ( s, e ) =>
            {
                SetAllCapital( txtSecond );

                if ( txtSecond.Text.Length == 4 )
                    txtThird.RequestFocus();

                btnActivate.Enabled = IsKeyComplete( inputs );
            };

            txtThird.TextChanged += ( s, e ) =>
            {
                SetAllCapital( txtThird );

                if ( txtThird.Text.Length == 4 )
                    txtFourth.RequestFocus();

                btnActivate.Enabled = IsKeyComplete( inputs );
            };

            txtFourth.TextChanged += ( s, e ) =>
            {
                SetAllCapital( txtFourth );
                // Enablement is computed before focus moves, so the button is already enabled when
                // the fourth box completes and hands focus to it.
                btnActivate.Enabled = IsKeyComplete( inputs );

                if ( txtFourth.Text.Length == 4 )
                    btnActivate.RequestFocusFromTouch();
            };

            //  Activate Button click event.
            btnActivate.Click += ( s, e ) =>
            {
                // Disabling first stops a second click from starting a parallel activation while
                // the task runs.
                btnActivate.Enabled = false;

                //  Check is all keys entered
                if ( !IsKeyComplete( inputs ) )
                {
                    // No task starts on this path, so the button is re-enabled right away.
                    AlertBox.Show( this, "EBS", "License key is not valid." );
                    btnActivate.Enabled = true;
                    return;
                }

                // The class's network calls block on Result, so they run here off the UI thread,
                // and every UI change inside is marshalled back through RunOnUiThread.
                Task.Run( () =>
                 {

                     // Only deviceId and installedDate carry values; the other profile fields are
                     // sent as empty strings.
                     var objDevice = new Device()
                     {
                         deviceId = curDeviceId,
                         deviceType = "EBS Mobile",
                         businessName = "",
                         address = "",
                         city = "",
                         phone = "",
                         email = "",
                         installedDate = DateTime.Now,
                     };

                     // A fresh instance is created on each click, so each activation uses its own
                     // HttpClient.
                     var lvc = new LicenseValidationClass();

                     // Registration must succeed before the key is posted; a false result ends in
                     // the registration error message.
                     if ( lvc.RegisterDevice( objDevice ) )
                     {
                         // The key is the four segments joined in list order, so ABCD, EFGH, IJKL
                         // and MNOP become ABCD-EFGH-IJKL-MNOP.
                         var license = new AddLicense()
                         {
                             deviceId = curDeviceId,
                             licenseKey = string.Join( "-", inputs.Select( i => i.Text ) )
                         };

                         // On success Item1 holds the returned license; otherwise Item1 is null
                         // and Item2 carries the server's message or a generic one.
                         var resultMsg = lvc.AddLicenseData( license );

                         if ( resultMsg.Item1 != null )
                         {
                             RunOnUiThread( () =>
                             {
                                 // ValidateLicense runs on the UI thread and, when days remain,
                                 // writes the encrypted license file before returning true.
                                 if ( lvc.ValidateLicense( resultMsg.Item1 ) )
                                 {
                                     Toast.MakeText( this, "Activation is successful.", ToastLength.Long ).Show();
                                     this.StartActivity( new Intent( Application.Context, typeof( LoginActivity ) ) );
                                 }
                                 else
                                     AlertBox.Show( this, "EBS", "Invalid license key." );

                                 btnActivate.Enabled = true;
                             } );
                         }
                         else
                         {
                             RunOnUiThread( () =>
                             {
                                 // Item2 can be null when the error body deserializes to nothing,
                                 // so the null-conditional passes a null message instead of
                                 // throwing.
                                 AlertBox.Show( this, "EBS", resultMsg.Item2?.message );
                                 btnActivate.Enabled = true;
                             } );
                         }
                     }
                     else
                     {
                         RunOnUiThread( () =>
                         {
                             AlertBox.Show( this, "EBS", "Error occur while registering this device." );
                             btnActivate.Enabled = true;
                         } );
                     }

                 } );
            };

            btnCancel.Click += ( s, e ) =>
            {
                // Cancelling stores nothing and just closes the screen.
                Finish();
            };
            #endregion
        }


        /// <summary>
        /// Upper-cases the box in place and puts the cursor back at the end, because replacing Text
        /// moves the cursor.
        /// </summary>
        private void SetAllCapital( EditText editText )
        {
            var text = editText.Text;

            // Comparing first skips the assignment when the text is already upper-case, which is
            // what ends the TextChanged re-entry.
            if ( !text.Equals( text.ToUpper() ) )
            {
                editText.Text = text.ToUpper();
                editText.SetSelection( editText.Text.Length );
            }
        }


        /// <summary>
        /// Check is key complete entered
        /// </summary>
        /// <param name="editTextList">Edit text list.</param>
        private bool IsKeyComplete( List<EditText> editTextList )
        {
            // Returns true only when every box has exactly four characters; any shorter or longer
            // box makes it false.
            return !editTextList.Any( txt => txt.Text.Length != 4 );
        }
    }
}
