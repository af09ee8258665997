/*
 * Encrypts and decrypts strings with Triple DES in ECB mode with PKCS7 padding, using one static
 * key and returning or taking Base64 text. A value round-trips only when both calls use the same
 * useHashing flag. Encrypt has no default for the flag, while Decrypt defaults to true.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace ExcelToTally
{
    public class SecurityEngine
    {
        /// <summary>
        /// Shared by both methods.
        /// </summary>
        private static string key = "<SECRET_KEY>";

        
        public static string Encrypt(string toEncrypt, bool useHashing)
        {
            byte[] keyArray;
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

            // With hashing, the MD5 of the key gives 16 bytes, a valid two-key Triple DES key;
            // without it the raw UTF-8 bytes must be 16 or 24 long, or setting Key throws.
            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));

                hashmd5.Clear();
            }
            else
            {
                keyArray = UTF8Encoding.UTF8.GetBytes(key);
            }

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider
            {
                Key = keyArray,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            ICryptoTransform cTransform = tdes.CreateEncryptor();

            byte[] resultArray =
              cTransform.TransformFinalBlock(toEncryptArray, 0,
              toEncryptArray.Length);

            tdes.Clear();

            // Ciphertext is a whole number of 8-byte blocks, e.g. 5 input bytes pad to 8 and
            // encode as 12 Base64 characters.
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }


        public static string Decrypt(string cipherString, bool useHashing = true)
        {
            byte[] keyArray;
            // Input that is not valid Base64 throws here; nothing in this method catches, so
            // decryption errors reach the caller.
            byte[] toEncryptArray = Convert.FromBase64String(cipherString);
            //If hashing use get hashcode regards to your key
            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));

                hashmd5.Clear();
            }
            else
            {
                keyArray = UTF8Encoding.UTF8.GetBytes(key);
            }

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider
            {
                Key = keyArray,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };
            ICryptoTransform cTransform = tdes.CreateDecryptor();
            byte[] resultArray =
              cTransform.TransformFinalBlock(toEncryptArray, 0,
              toEncryptArray.Length);
            //Release resources held by TripleDes Encryptor                
            tdes.Clear();
            return UTF8Encoding.UTF8.GetString(resultArray);
        }
    }
}
