using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TORTEZA.MailExaminerCommon
{
    /// <summary>
    /// Reads the suite's protected settings files: Base64 text of the file encrypted with
    /// AES-256-CBC and PKCS7 padding under the key and IV below, as
    /// "openssl enc -aes-256-cbc -K KEY -iv IV -base64 -A" writes it.
    /// </summary>
    public class FileProtection
    {
        private const string KEY = "10c999f4269d5a6a3e65d6240fee0a8b1b763811be39ab681538730c90b4de04";
        private const string IV = "5eb58215ea2c35a6ad7c4b58efa4f9c7";

        /// <summary>
        /// Returns the decrypted text of the file.
        /// </summary>
        public string DecryptXMLFile(string path)
        {
            byte[] encrypted = Convert.FromBase64String(File.ReadAllText(path).Trim());
            using (Aes aes = Aes.Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor(FromHex(KEY), FromHex(IV)))
            {
                byte[] plain = decryptor.TransformFinalBlock(encrypted, 0, encrypted.Length);
                return Encoding.UTF8.GetString(plain);
            }
        }

        private static byte[] FromHex(string hex)
        {
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return bytes;
        }
    }
}
