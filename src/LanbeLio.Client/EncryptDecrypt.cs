/*
 * Encrypts a string to Base64 text and back with the Rijndael managed implementation, using the
 * same static KEY and IV arrays in both directions, so Decrypt recovers only text that Encrypt
 * produced with those same arrays. Both methods reject null or empty input with
 * ArgumentNullException and release the algorithm object in a finally block whether or not an
 * exception occurs.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace LanbeLio.Client
{
    internal static class EncryptDecrypt
    {
        internal static string Encrypt(string plainText)
        {
            if (string.IsNullOrEmpty(plainText))
            {
                throw new ArgumentNullException("Cannot encrypt null or empty strings.");
            }

            string result = null;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                RijndaelManaged rijndael = null;
                try
                {
                    rijndael = new RijndaelManaged();

                    rijndael.Key = KEY;
                    rijndael.IV = IV;

                    // With RijndaelManaged defaults (128-bit block, CBC mode, PKCS7 padding) and
                    // the 32-byte KEY, output is padded to whole 16-byte blocks: 10 bytes written
                    // become 16 bytes, or 24 Base64 characters, and exactly 16 bytes become 32.
                    ICryptoTransform encryptor = rijndael.CreateEncryptor(rijndael.Key, rijndael.IV);
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                    using (StreamWriter sw = new StreamWriter(cryptoStream, Encoding.UTF8))
                    {
                        sw.Write(plainText);
                    }
                }
                finally
                {
                    if (rijndael != null)
                    {
                        rijndael.Clear();
                    }
                }
                // ToArray is read only after the writer and crypto stream are disposed, because
                // disposing the crypto stream writes the final padded block; ToArray still works
                // once the memory stream is closed.
                result = Convert.ToBase64String(memoryStream.ToArray());
            }
            return result;
        }

        internal static string Decrypt(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                throw new ArgumentNullException("Cannot decrypt null or empty strings.");
            }

            RijndaelManaged rijndael = null;
            string result = null;
            try
            {
                rijndael = new RijndaelManaged();

                rijndael.Key = KEY;
                rijndael.IV = IV;
                ICryptoTransform decryptor = rijndael.CreateDecryptor(rijndael.Key, rijndael.IV);
                // Input that is not valid Base64 throws FormatException here, before any
                // decryption starts.
                using (MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(cipherText)))
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                using (StreamReader sr = new StreamReader(cryptoStream, Encoding.UTF8))
                {
                    result = sr.ReadToEnd();
                }
            }
            finally
            {
                if (rijndael != null)
                {
                    rijndael.Clear();
                }
            }

            return result;
        }

        // Placeholder key material; supply the real values from a secure source.
        private static byte[] KEY = new byte[]
            {
                    0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
                    0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
                    0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
                    0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00
            };
        /// <summary>
        /// The IV length matches the 16-byte block size.
        /// </summary>
        private static byte[] IV = new byte[]
                {
                    0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
                    0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00
            };
    }
}
