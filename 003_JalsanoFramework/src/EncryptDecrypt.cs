/*
 * Provides static string helpers in three groups: Base64 and UTF-16 hex round-trips, Triple DES
 * encryption keyed from the SecurityKey app setting, and AES encryption keyed from a
 * caller-supplied string. Each encode or encrypt method has a matching decode or decrypt method,
 * which reverses it only when given the same key and options. The AES path runs from
 * EncryptAes/DecryptAes to GetHashKeys, which turns the key string into key and IV bytes, and then
 * to EncryptStringToBytes_Aes/DecryptStringFromBytes_Aes. Every failure along that path comes back
 * as null rather than as an exception. No state is shared between calls, and the Triple DES
 * methods read configuration on every call.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Configuration;
using System.IO;

namespace Jalsano.Framework
{
    public class EncryptDecrypt
    {
        # region Base64 Encode / Decode
        /// <summary>
        /// Base64Encode
        /// </summary>
        /// <param name="sData">Data</param>
        /// <returns>Convert string</returns>
        public static string base64Encode(string sData)
        {
            // Any failure is rethrown as a plain Exception, including the NullReferenceException
            // that a null sData causes at the array allocation. Its message is "Error in
            // base64Encode" followed directly by the inner message, with no separator and without
            // the original exception attached.
            try
            {
                byte[] encData_byte = new byte[sData.Length];
                encData_byte = System.Text.Encoding.UTF8.GetBytes(sData);
                // Example: "abc" gives UTF-8 bytes 61 62 63, which encode to "YWJj"; the output is
                // always 4 * ceil(byteCount / 3) characters long.
                string encodedData = System.Convert.ToBase64String(encData_byte);
                return encodedData;
            }
            catch (Exception ex)
            {
                throw new Exception("Error in base64Encode" + ex.Message);
            }
        }

        /// <summary>
        /// Base64Decode
        /// </summary>
        /// <param name="sData">Data</param>
        /// <returns>Convert string</returns>
        public static string base64Decode(string sData)
        {
            // Reverses base64Encode, but exceptions are not wrapped here: null or malformed Base64
            // input throws straight from FromBase64String.
            System.Text.UTF8Encoding encodingTrib = new System.Text.UTF8Encoding();
            System.Text.Decoder utf8Decode = encodingTrib.GetDecoder();
            byte[] todecode_byte = System.Convert.FromBase64String(sData);
            // The character count is measured first so that the output array is sized exactly for
            // GetChars to fill.
            int charCount = utf8Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);
            char[] decodedChar = new char[charCount];
            utf8Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decodedChar, 0);
            string result = new string(decodedChar);
            return result;
        }
        #endregion

        /// <summary>
        /// String to Hex
        /// </summary>
        /// <param name="input"></param>
        /// <returns> returns Hex data</returns>
        public static string ConvertStringToHex(String input)
        {
            // Encoding.Unicode is UTF-16 little-endian, so a character normally yields two bytes
            // and four hex digits, low byte first: "A" gives bytes 41 00 and the text "4100", and
            // "AB" gives "41004200".
            System.Text.Encoding enc = System.Text.Encoding.Unicode;
            byte[] buff = enc.GetBytes(input);
            System.Text.StringBuilder sb = new System.Text.StringBuilder(buff.Length * 2);

            foreach (byte b in buff)
            {
                // X2 writes exactly two uppercase digits with a leading zero, so every byte takes
                // two characters and ConvertHexToString can split the text into fixed pairs.
                sb.AppendFormat("{0:X2}", b);
            }

            return sb.ToString();
        }


        /// <summary>
        /// Hex to String
        /// </summary>
        /// <param name="hexInput"></param>
        /// <returns>string</returns>
        public static String ConvertHexToString(String hexInput)
        {


            System.Text.Encoding enc = System.Text.Encoding.Unicode;
            var numChars = hexInput.Length;
            var bytes = new byte[numChars / 2];
            // Reads the input as consecutive two-digit pairs, so "4100" becomes bytes 41 00 and
            // decodes back to "A". The input must have an even length and contain only hex digits,
            // in either case; otherwise an exception is thrown.
            for (var i = 0; i < numChars; i += 2)
            {
                bytes[i / 2] = System.Convert.ToByte(hexInput.Substring(i, 2), 16);
            }

            return enc.GetString(bytes);
        }

        /// <summary>
        /// DES Encriyption
        /// </summary>
        /// <param name="toEncrypt"></param>
        /// <param name="useHashing"></param>
        /// <returns>Encripted data</returns>
        public static string Encrypt(string toEncrypt, bool useHashing)
        {
            // Triple DES encrypts the UTF-8 bytes of toEncrypt and returns Base64 text. Decrypt
            // recovers the text only with the same SecurityKey setting and the same useHashing
            // value.
            byte[] keyArray;
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

            // The key is read from configuration on every call, so text encrypted under an earlier
            // SecurityKey value cannot be read back with a new one. A missing or empty setting
            // stops here with ConfigurationErrorsException.
            string key = ConfigurationManager.AppSettings.Get("SecurityKey");
            if (string.IsNullOrEmpty(key))
                throw new ConfigurationErrorsException("SecurityKey is not configured.");

            if (useHashing)
            {
                // With hashing, key text of any length becomes a 16-byte MD5 digest, one of the
                // two key lengths Triple DES accepts (16 or 24 bytes).
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
                hashmd5.Clear();
            }
            else
            {
                // Without hashing, the raw UTF-8 bytes are the key, so the setting must encode to
                // exactly 16 or 24 bytes. Any other length makes the Key assignment below throw
                // CryptographicException.
                keyArray = UTF8Encoding.UTF8.GetBytes(key);
            }

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            // ECB uses no IV, so Decrypt needs only the key. PKCS7 pads the data to a multiple of
            // the 8-byte block and always adds at least one byte: 5 input bytes give 8 cipher
            // bytes (12 Base64 characters), and exactly 8 input bytes give 16.
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            // The provider is cleared once the single TransformFinalBlock call has produced the
            // whole result.
            tdes.Clear();

            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }


        /// <summary>
        /// DES Decription
        /// </summary>
        /// <param name="cipherString"></param>
        /// <param name="useHashing"></param>
        /// <returns>Decripted string</returns>
        public static string Decrypt(string cipherString, bool useHashing)
        {
            // Reverses Encrypt. It Base64-decodes cipherString, where malformed Base64 throws
            // FormatException, rebuilds the key from SecurityKey and useHashing the same way, and
            // returns the decrypted bytes as UTF-8 text.
            byte[] keyArray;
            byte[] toEncryptArray = Convert.FromBase64String(cipherString);

            string key = ConfigurationManager.AppSettings.Get("SecurityKey");
            // A missing setting is not rejected here as it is in Encrypt; it becomes an empty
            // string instead. With hashing that yields the MD5 digest of zero bytes; without
            // hashing it yields an empty key, which the Key assignment rejects.
            key = string.IsNullOrEmpty(key) ? string.Empty : key;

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


            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateDecryptor();
            // With the wrong key or useHashing value, the PKCS7 padding check normally fails and
            // throws CryptographicException. No exception in this method is caught.
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();

            return UTF8Encoding.UTF8.GetString(resultArray);
        }

        /// <summary>
        /// AES Encription
        /// </summary>
        /// <param name="Normal_String"></param>
        /// <param name="Key"></param>
        /// <returns>Encrpted data</returns>
        public static String EncryptAes(String Normal_String, String Key)
        {
            // Any failure yields null instead of an exception. For example, a null Key makes
            // GetHashKeys return null, and the NullReferenceException from indexing that result
            // reaches the outer catch.
            try
            {
                String AEC_Encoded = null;
                // Element 0 is the 32-byte AES key and element 1 the 16-byte IV, both derived only
                // from Key, so the same Normal_String and Key always produce the same output.
                byte[][] AEC_Keys = GetHashKeys(Key);
                try
                {
                    AEC_Encoded = EncryptStringToBytes_Aes(Normal_String, AEC_Keys[0], AEC_Keys[1]);

                }
                catch (System.Security.Cryptography.CryptographicException)
                {
                }
                catch (ArgumentNullException)
                {
                }
                return AEC_Encoded;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// AES Decription
        /// </summary>
        /// <param name="Encrypted_String"></param>
        /// <param name="Key"></param>
        /// <returns>Decrypted string</returns>
        public static String DecryptAes(String Encrypted_String, String Key)
        {
            try
            {
                // A null input returns null before any key work. An empty input reaches
                // DecryptStringFromBytes_Aes, which also returns null for it.
                if (Encrypted_String != null)
                {
                    String DEC_Normal = null;
                    // The key and IV must be derived exactly as in EncryptAes, so any change to
                    // GetHashKeys stops this method from decrypting text produced before the
                    // change.
                    byte[][] DEC_Keys = GetHashKeys(Key);
                    try
                    {
                        DEC_Normal = DecryptStringFromBytes_Aes(Encrypted_String, DEC_Keys[0], DEC_Keys[1]);
                    }
                    catch (System.Security.Cryptography.CryptographicException)
                    {
                    }
                    catch (ArgumentNullException)
                    {
                    }
                    return DEC_Normal;
                }
                else
                    return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static byte[][] GetHashKeys(String key)
        {
            try
            {
                // Hashes the UTF-8 bytes of key with SHA-256 twice over identical input, so both
                // digests are equal. The first stays 32 bytes and serves as an AES-256 key; the
                // second is cut down for the IV.
                byte[][] Keys = new byte[2][];
                System.Text.Encoding enc = System.Text.Encoding.UTF8;
                System.Security.Cryptography.SHA256 shaAlgo = new System.Security.Cryptography.SHA256CryptoServiceProvider();
                byte[] sourceBytes1 = enc.GetBytes(key);
                byte[] sourceBytes2 = enc.GetBytes(key);
                byte[] hashBytes1 = shaAlgo.ComputeHash(sourceBytes1);
                byte[] hashBytes2 = shaAlgo.ComputeHash(sourceBytes2);
                // Array.Resize keeps the first 16 bytes and drops the rest, matching the 16-byte
                // AES block size that an IV must have.
                Array.Resize(ref hashBytes2, 16);
                Keys[0] = hashBytes1;
                Keys[1] = hashBytes2;
                shaAlgo.Clear();
                shaAlgo.Dispose();
                return Keys;
            }
            catch (Exception)
            {
                // A null key makes enc.GetBytes throw, so the caller receives null instead of the
                // pair.
                return null;
            }
        }

        /// <summary>
        /// AES Encription
        /// </summary>
        /// <param name="plainText"></param>
        /// <param name="Key"></param>
        /// <param name="IV"></param>
        /// <returns>Encrption string</returns>
        public static String EncryptStringToBytes_Aes(string plainText, byte[] Key, byte[] IV)
        {
            // Every exception, including the argument checks below, is caught at the end and
            // turned into null, so callers only ever see a Base64 string or null. An empty
            // plainText counts as missing.
            try
            {
                // Check arguments.
                if (plainText == null || plainText.Length <= 0)
                    throw new ArgumentNullException("plainText");
                if (Key == null || Key.Length <= 0)
                    throw new ArgumentNullException("Key");
                if (IV == null || IV.Length <= 0)
                    throw new ArgumentNullException("IV");
                byte[] encrypted;
                // Create an AesManaged object
                // with the specified key and IV.
                using (System.Security.Cryptography.AesManaged aesAlg1 = new System.Security.Cryptography.AesManaged())
                {
                    // AesManaged defaults to CBC mode with PKCS7 padding. The key must be 16, 24
                    // or 32 bytes and the IV 16 bytes; otherwise these assignments throw and the
                    // method returns null.
                    aesAlg1.Key = Key;
                    aesAlg1.IV = IV;

                    // Create an encryptor to perform the stream transform.
                    System.Security.Cryptography.ICryptoTransform encryptor = aesAlg1.CreateEncryptor(aesAlg1.Key, aesAlg1.IV);

                    // Create the streams used for encryption.
                    using (MemoryStream msEncrypt = new MemoryStream())
                    {
                        using (System.Security.Cryptography.CryptoStream csEncrypt = new System.Security.Cryptography.CryptoStream(msEncrypt, encryptor, System.Security.Cryptography.CryptoStreamMode.Write))
                        {
                            // StreamWriter writes UTF-8 without a byte-order mark. Disposing it
                            // also closes csEncrypt, which flushes the final padded block into
                            // msEncrypt.
                            using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                            {

                                //Write all data to the stream.
                                swEncrypt.Write(plainText);
                            }
                            // The array is read only after the writer has closed the crypto
                            // stream, because the last block is written only then;
                            // MemoryStream.ToArray still works on a closed stream. Example: 5
                            // ASCII characters pad to one 16-byte block (24 Base64 characters),
                            // and 16 characters pad to 32 bytes.
                            encrypted = msEncrypt.ToArray();
                        }
                    }
                    // Clear the AesManaged object.
                    aesAlg1.Clear();
                    aesAlg1.Dispose();
                }

                // Return the encrypted bytes from the memory stream.
                return Convert.ToBase64String(encrypted);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// AES Decription
        /// </summary>
        /// <param name="cipherTextString"></param>
        /// <param name="Key"></param>
        /// <param name="IV"></param>
        /// <returns>Decryped string</returns>
        public static string DecryptStringFromBytes_Aes(String cipherTextString, byte[] Key, byte[] IV)
        {
            // Decrypts Base64 text produced by EncryptStringToBytes_Aes with the same Key and IV.
            // Any failure returns null, whether it comes from null or malformed input, bad key
            // sizes, or a padding check failing under the wrong key.
            try
            {

                // Spaces are turned back into '+', which restores Base64 text whose plus signs
                // were decoded as spaces, as happens to query-string values; Base64 itself never
                // contains spaces.
                cipherTextString = cipherTextString.Replace(" ", "+");
                byte[] cipherText = Convert.FromBase64String(cipherTextString);

                // Check arguments.
                if (cipherText == null || cipherText.Length <= 0)
                    throw new ArgumentNullException("cipherText");
                if (Key == null || Key.Length <= 0)
                    throw new ArgumentNullException("Key");
                if (IV == null || IV.Length <= 0)
                    throw new ArgumentNullException("IV");

                // Declare the string used to hold the decrypted text.
                string plaintext = null;

                // Create an Aes object
                // with the specified key and IV.
                using (System.Security.Cryptography.Aes aesAlg = System.Security.Cryptography.Aes.Create())
                {
                    aesAlg.Key = Key;
                    aesAlg.IV = IV;

                    // Create a decrytor to perform the stream transform.
                    System.Security.Cryptography.ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                    // Create the streams used for decryption.
                    using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                    {
                        using (System.Security.Cryptography.CryptoStream csDecrypt = new System.Security.Cryptography.CryptoStream(msDecrypt, decryptor, System.Security.Cryptography.CryptoStreamMode.Read))
                        {
                            // StreamReader decodes as UTF-8, matching the StreamWriter used when
                            // encrypting. Reading to the end pulls every block through csDecrypt,
                            // which checks and strips the padding.
                            using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                            {

                                // Read the decrypted bytes from the decrypting stream
                                // and place them in a string.
                                plaintext = srDecrypt.ReadToEnd();
                            }
                        }
                    }
                    // Clear the Aes object.
                    aesAlg.Clear();
                    aesAlg.Dispose();
                }
                return plaintext;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
