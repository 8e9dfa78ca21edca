// Wire encryption (GarmeLia library; written from its callers): AES-CBC with PKCS7 padding over
// UTF-8, carried as Base64 text. A key is 32 characters and an IV 16, used as their UTF-8 bytes.
// The built-in default key carries a session's key and IV in the EK/EI cookies; the repo holds no
// real keys, so it is a placeholder.

using System;
using System.Security.Cryptography;
using System.Text;

namespace GarmeLia.Common
{
    /// <summary>
    /// Encrypts and decrypts strings with AES in CBC mode with PKCS7 padding, carrying the result
    /// as Base64 of the UTF-8 bytes. Each call builds a new cipher through _CreateAes, so calls
    /// share no state. The Default pair always uses the class's fixed key and IV. The random
    /// generators return alphanumeric strings whose UTF-8 bytes fit the cipher: a 32-byte key and a
    /// 16-byte IV.
    /// </summary>
    public static class Encryptor
    {
        private const string DefaultKey = "YOUR_32_BYTE_DEFAULT_ENCRYPT_KEY";
        private const string DefaultIV = "YOUR_16_BYTE_IV_";

        /// <summary>
        /// 62 single-byte characters, so n characters from here always make exactly n key bytes.
        /// </summary>
        private const string KeyChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        public static string GetRandomEncryptKey()
        {
            return _RandomString(32);
        }

        public static string GetRandomEncryptIV()
        {
            return _RandomString(16);
        }

        public static string Encrypt(string plain, string key, string iv)
        {
            using (RijndaelManaged aes = _CreateAes(key, iv))
            {
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(plain);
                    // Padding always rounds up to whole 16-byte blocks: 20 plain bytes become 32
                    // cipher bytes, or 44 Base64 characters.
                    return Convert.ToBase64String(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
                }
            }
        }

        public static string Decrypt(string cipher, string key, string iv)
        {
            using (RijndaelManaged aes = _CreateAes(key, iv))
            {
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] bytes = Convert.FromBase64String(cipher);
                    // Input that is not Base64 throws FormatException before any decryption runs.
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 0, bytes.Length));
                }
            }
        }

        public static string DefaultEncrypt(string plain)
        {
            return Encrypt(plain, DefaultKey, DefaultIV);
        }

        public static string DefaultDecrypt(string cipher)
        {
            return Decrypt(cipher, DefaultKey, DefaultIV);
        }

        private static RijndaelManaged _CreateAes(string key, string iv)
        {
            RijndaelManaged aes = new RijndaelManaged();
            aes.BlockSize = 128;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            // The key must come to 16, 24 or 32 bytes and the IV to 16, or the setter throws; a
            // non-ASCII character takes several bytes.
            aes.Key = Encoding.UTF8.GetBytes(key);
            aes.IV = Encoding.UTF8.GetBytes(iv);
            return aes;
        }

        private static string _RandomString(int length)
        {
            byte[] random = new byte[length];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(random);
            }

            StringBuilder sb = new StringBuilder(length);
            for (int i = 0; i < length; ++i)
            {
                // Each random byte picks a character by its remainder: byte 200 gives 200 % 62 =
                // 14, the letter O.
                sb.Append(KeyChars[random[i] % KeyChars.Length]);
            }
            return sb.ToString();
        }
    }
}
