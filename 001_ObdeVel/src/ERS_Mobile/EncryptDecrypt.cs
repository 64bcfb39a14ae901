/*
 * Encrypts a string to bytes and decrypts it back. The key and IV given to decrypt must be the
 * ones used to encrypt.
 */
using System.IO;
using System.Security.Cryptography;

namespace ERS_Mobile.Security
{
    /// <summary>
    /// AES (CBC, PKCS7) of a UTF-8 string, used for the licence file.
    /// </summary>
    public static class EncryptDecrypt
    {
        public static byte[] EncryptStringToBytes_Aes( string plainText, byte[] key, byte[] iv )
        {
            using ( var aes = Aes.Create() )
            using ( var encryptor = aes.CreateEncryptor( key, iv ) )
            using ( var ms = new MemoryStream() )
            {
                // Closing the CryptoStream writes the final padded block, so these inner usings
                // must end before ms.ToArray runs.
                using ( var cs = new CryptoStream( ms, encryptor, CryptoStreamMode.Write ) )
                using ( var sw = new StreamWriter( cs ) )
                    sw.Write( plainText );
                return ms.ToArray();
            }
        }

        /// <summary>
        /// A wrong key or IV, or damaged bytes, usually throws during ReadToEnd instead of giving
        /// text.
        /// </summary>
        public static string DecryptStringFromBytes_Aes( byte[] cipher, byte[] key, byte[] iv )
        {
            using ( var aes = Aes.Create() )
            using ( var decryptor = aes.CreateDecryptor( key, iv ) )
            using ( var cs = new CryptoStream( new MemoryStream( cipher ), decryptor, CryptoStreamMode.Read ) )
            using ( var sr = new StreamReader( cs ) )
                return sr.ReadToEnd();
        }
    }
}
