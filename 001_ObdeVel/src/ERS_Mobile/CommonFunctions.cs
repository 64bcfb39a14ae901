using System.IO;
using ERS_Mobile.Model;
using ERS_Mobile.Security;
using Newtonsoft.Json;

namespace ERS_Mobile.Shared
{
    public static class CommonFunctions
    {
        /// <summary>
        /// The licence saved on this phone, or null when there is no licence file or it can't be
        /// read or decrypted.
        /// </summary>
        public static Device ReadLicenseFile()
        {
            try
            {
                if ( !File.Exists( GlobalVariables.LicFilePath ) )
                    return null;

                var json = EncryptDecrypt.DecryptStringFromBytes_Aes( File.ReadAllBytes( GlobalVariables.LicFilePath ), GlobalVariables.key, GlobalVariables.iv );
                return JsonConvert.DeserializeObject<Device>( json );
            }
            catch { }
            return null;
        }
    }
}
