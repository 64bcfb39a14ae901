/*
 * Talks to the license service over HTTP and keeps the license as an AES-encrypted file in the
 * app's personal folder. check_ValidateLicnese prefers the local file and falls back to fetching
 * by device id. Both paths go through ValidateLicense, which re-saves the license whenever days
 * remain. RegisterDevice and AddLicenseData are the activation calls, and the key-entry screen
 * makes them in that order. Each network call blocks on Result, so callers stay off the UI thread,
 * and failures come back as false, null or an error tuple instead of exceptions.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.IO;
using ERS_Mobile.Model;
using Newtonsoft.Json;
using System.Text;
using ERS_Mobile.Security;
using ERS_Mobile.Shared;

namespace ObdeVel
{
    public class LicenseValidationClass
    {
        private HttpClient httpClient;
        private string urlString;

        #region Constructor
        public LicenseValidationClass()
        {
            httpClient = new HttpClient();

            httpClient.DefaultRequestHeaders.Accept.Clear();
            // The Accept header is cleared and set once here, so every request from this instance
            // sends it.
            httpClient.DefaultRequestHeaders.Accept.Add( new MediaTypeWithQualityHeaderValue( "application/x-www-form-urlencoded" ) );

            // This is the base address: GetLicenseData appends path segments, AddLicenseData
            // appends /addlicense, and RegisterDevice uses it unchanged.
            urlString = "https://license.example/api/device";

        }

        #endregion


        public bool check_ValidateLicnese()
        {
            bool isValidDevice  = false;

            string personal             = System.Environment.GetFolderPath( System.Environment.SpecialFolder.Personal );
            // ValidateLicense writes to this same shared path.
            GlobalVariables.LicFilePath = Path.Combine( personal, "License.dat" );

            var deviceID                = Public_Variables.public_current_deviceID;

            // Check License file is available in local mobile storage
            if (  File.Exists( GlobalVariables.LicFilePath ) )
            {
                // When the file exists the service is not asked, so a stored license with no days
                // left simply yields false.
                isValidDevice = ValidateLicense( CommonFunctions.ReadLicenseFile() );
            }
            else
            {
                // With no local file, the license is fetched from the service and saved by
                // ValidateLicense if days remain.
                var license = GetLicenseData( deviceID );
                if ( license != null )
                    isValidDevice = ValidateLicense( license );
            }

            return isValidDevice;
        }


        /// <summary>
        /// Validates the license.
        /// </summary>
        /// <param name="licenseInfo">License info.</param>
        public bool ValidateLicense( Device licenseInfo )
        {
            if ( licenseInfo == null )
                return false;

            // This is the same arithmetic as the info screen: whole days since install are
            // subtracted from licenseDays, so 30 − 10 gives 20, and the license is valid while the
            // result is above zero.
            var daysLeft = ( (TimeSpan)( System.DateTime.Now - licenseInfo.installedDate ) ).Days;

            var licenseDays = licenseInfo.licenseDays - daysLeft;

            if ( licenseDays > 0 )
            {
                //  Device is registered and license is available.
                string licenseJson  = JsonConvert.SerializeObject( licenseInfo );
                // The whole license object is serialized to JSON and encrypted with the shared key
                // and IV; WriteAllBytes then overwrites any earlier file.
                var encrypted       = EncryptDecrypt.EncryptStringToBytes_Aes( licenseJson, GlobalVariables.key, GlobalVariables.iv );

                //  Save License information in mobile storage
                File.WriteAllBytes( GlobalVariables.LicFilePath, encrypted );

                return true;
            }

            // A license with zero or fewer days left leaves the file untouched.
            return false;
        }


        /// <summary>
        /// Gets the license data from api.
        /// </summary>
        /// <returns>The license data.</returns>
        /// <param name="deviceId">Device identifier.</param>
        private Device GetLicenseData( string deviceId )
        {
            try
            {
                // A new GUID is appended as the last segment, so each GET goes to a distinct URL
                // ending in the device id and then the GUID.
                var url             = urlString + "/" + deviceId + "/" + Guid.NewGuid().ToString();
                                    
                var response        = httpClient.GetAsync( url ).Result;
                
                var responseContent = response.Content.ReadAsStringAsync().Result;

                //  A response is received
                if ( response.IsSuccessStatusCode && responseContent != null )
                {
                    return JsonConvert.DeserializeObject<Device>( responseContent.ToString() );
                }

            }
            catch { }
            // This line is reached on a non-success status or on any exception, such as a network
            // failure or unparsable JSON.
            return null;
        }


        /// <summary>
        /// Registers the device.
        /// </summary>
        /// <returns><c>true</c>, if device was registered, <c>false</c> otherwise.</returns>
        /// <param name="device">Device.</param>
        public bool RegisterDevice( Device device )
        {
            try
            {
                var jsonString                  = JsonConvert.SerializeObject( device );
                HttpContent contentPost         = new StringContent( jsonString, Encoding.UTF8, "application/json" );
                // The device JSON is sent by PUT to the base address, and only the status code is
                // used; the response body is ignored.
                HttpResponseMessage response    = httpClient.PutAsync( urlString, contentPost ).Result;
                return response.IsSuccessStatusCode;

            }
            catch { }
            return false;
        }


        /// <summary>
        /// Adds the license data.
        /// </summary>
        /// <returns>The license data.</returns>
        /// <param name="license">License.</param>
        public Tuple<Device, ResponseMessage> AddLicenseData( AddLicense license )
        {
            try
            {
                var jsonString              = JsonConvert.SerializeObject( license );
                HttpContent contentPost     = new StringContent( jsonString, Encoding.UTF8, "application/json" );

                HttpResponseMessage response = httpClient.PostAsync( urlString + "/addlicense", contentPost ).Result;

                var responseContent = response.Content.ReadAsStringAsync().Result;

                //  A response is received
                if ( response.IsSuccessStatusCode && responseContent != null )
                {
                    // On success the Device comes from the body and the message slot stays null.
                    return new Tuple<Device, ResponseMessage>( JsonConvert.DeserializeObject<Device>( responseContent ), null );
                }
                else
                {
                    // On a non-success status the body is parsed as an error message and Device is
                    // null, which sends the activity into its error branch.
                    return new Tuple<Device, ResponseMessage>( null, JsonConvert.DeserializeObject<ResponseMessage>( responseContent ) );
                }
            }
            catch { }

            // Exceptions, such as no connection or an error body that isn't JSON, fall through to
            // this generic message, so Item2 is not null on this path.
            return new Tuple<Device, ResponseMessage>( null, new ResponseMessage() { message = "Something went wrong." }  );
        }
    }
}
