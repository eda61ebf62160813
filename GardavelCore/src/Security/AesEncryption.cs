/*
 * Encrypts a string with AES into Base64 text and decrypts it back. Both methods derive the key
 * bytes and IV the same way, so a ciphertext only decrypts with the key string it was encrypted
 * with. Encryption writes the text through a CryptoStream into memory; decryption decodes the
 * Base64 and reads the text back through a decrypting stream. The class holds no state.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Gardavel.Core.Security
{
    public class AesEncryption
    {
        public AesEncryption()
        {
        }

        public static string DoEncryption(string plainText, string key)
        {
            using (Aes aesAlg = Aes.Create())
            {
                // Doubling the string means its UTF-8 length must be 8, 12 or 16 bytes to give the
                // 16, 24 or 32 bytes AES accepts; "abcdefgh" gives 16 bytes and AES-128, while
                // other lengths make this assignment throw.
                aesAlg.Key = Encoding.UTF8.GetBytes(key + key);
                aesAlg.IV = new byte[16]; // Initialization vector (can be any value, just needs to be consistent between encryption and decryption)

                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(plainText);
                        }
                    }
                    // ToArray is called after the writer and CryptoStream are disposed, which
                    // flushes the final padded block; reading the array earlier would leave that
                    // block out.
                    return System.Convert.ToBase64String(msEncrypt.ToArray());
                }
            }
        }

        public static string DoDecryption(string ciphertext, string key)
        {
            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.Key = Encoding.UTF8.GetBytes(key + key);
                aesAlg.IV = new byte[16]; // Initialization vector (can be any value, just needs to be consistent between encryption and decryption)

                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                // Malformed Base64 throws FormatException here; a wrong key typically fails the
                // padding check while reading and throws CryptographicException.
                using (MemoryStream msDecrypt = new MemoryStream(System.Convert.FromBase64String(ciphertext)))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {
                            return srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
        }
    }
}
