/*
 * Turns strings into packet bytes and back, either as plain UTF-8 or through Rijndael with a
 * 128-bit block, a key built from the UTF-8 bytes of the static key string, and a fixed IV.
 * Encrypt and Decrypt build the cipher the same way, so a payload only round-trips when both sides
 * use the same Cipher flag, key and IV.
 */
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace DaltaRio
{
    public class PacketEncryptor
    {
        //암호화 키 (Temp) 등록 
        static string key = "YOUR_16_CHAR_KEY";
        public static byte[ ] Encrypt( string PlainData , bool Cipher = true)
        {
            byte[ ] temp = Encoding.UTF8.GetBytes(PlainData);
            byte[ ] EtyptTxt = null;

            if (Cipher)
            {
                RijndaelManaged RMCrypto = new RijndaelManaged( );
                RMCrypto.KeySize = 256;
                RMCrypto.BlockSize = 128;
                RMCrypto.Key = Encoding.UTF8.GetBytes(key);
                RMCrypto.IV = new byte[ ] { 7 , 9 , 1 , 0 , 5 , 4 , 6 , 5 , 5 , 8 , 6 , 4 , 3 , 2 , 1 , 1 };

                using (MemoryStream mStream = new MemoryStream( ))
                {
                    using (CryptoStream cStream = new CryptoStream(mStream , RMCrypto.CreateEncryptor( ) , CryptoStreamMode.Write))
                    {
                        cStream.Write(temp , 0 , temp.Length);
                    }
                    // ToArray runs only after the CryptoStream is disposed, because disposal
                    // writes the final padded block. With the default PKCS7 padding, a 5-byte
                    // string comes out as 16 bytes and a 16-byte string as 32.
                    EtyptTxt = mStream.ToArray( );
                }

                return EtyptTxt;
            }
            else
            {
                return temp;
            }
        }

        public static string Decrypt( byte[ ] EncryptTxt , bool Cipher = true)
        {
            string msg = null;
            if (Cipher)
            {
                RijndaelManaged RMCrypto = new RijndaelManaged( );
                RMCrypto.KeySize = 256;
                RMCrypto.BlockSize = 128;
                RMCrypto.Key = Encoding.UTF8.GetBytes(key);
                RMCrypto.IV = new byte[ ] { 7 , 9 , 1 , 0 , 5 , 4 , 6 , 5 , 5 , 8 , 6 , 4 , 3 , 2 , 1 , 1 };

                using (MemoryStream mStream = new MemoryStream(EncryptTxt))
                {
                    using (CryptoStream cStream = new CryptoStream(mStream , RMCrypto.CreateDecryptor( ) , CryptoStreamMode.Read))
                    {
                        // Decryption happens as the reader pulls bytes, so a key, IV or length
                        // mismatch surfaces during ReadToEnd.
                        StreamReader sReader = new StreamReader(cStream);
                        msg = sReader.ReadToEnd( );
                    }
                }
            }
            else
            {
                // With Cipher false the bytes are read back as text, mirroring the plain UTF-8
                // path of Encrypt.
                using (MemoryStream mStream = new MemoryStream(EncryptTxt))
                {
                    using (StreamReader sReader = new StreamReader(mStream))
                    {
                        msg = sReader.ReadToEnd( );
                    }
                }
            }
            return msg;
        }
    }
}
