using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UltraRDP
{
    public class EncryptDecrypt
    {
        #region Encryptor

        /// <summary>
        /// Encrypt specified bytes arrey.
        /// </summary>
        /// <param name="clearData">Data to be encrypted.</param>
        /// <param name="Key">Custom key.</param>
        /// <param name="IV">Custom IV.</param>
        /// <returns>Encrypted bytes.</returns>
        public static byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(clearData, 0, clearData.Length);
            cs.Close();
            byte[] encryptedData = ms.ToArray();
            return encryptedData;
        }

        /// <summary>
        /// Encrypt specified string.
        /// </summary>
        /// <param name="clearText">Data to be encrypted.</param>
        /// <param name="Password">Custom key and IV will be generated with this value.</param>
        /// <returns>Encrypted bytes.</returns>
        public static string Encrypt(string clearText, string Password)
        {
            byte[] clearBytes = Encoding.Unicode.GetBytes(clearText);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
            byte[] encryptedData = EncryptDecrypt.Encrypt(clearBytes, pdb.GetBytes(32), pdb.GetBytes(16));
            return Convert.ToBase64String(encryptedData);
        }
        #endregion

        #region Decryptor
        /// <summary>
        /// Decrypt specified bytes arrey.
        /// </summary>
        /// <param name="cipherData">Data to be decrypted.</param>
        /// <param name="Key">Custom key.</param>
        /// <param name="IV">Custom IV.</param>
        /// <returns>Decrypted bytes.</returns>
        public static byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(cipherData, 0, cipherData.Length);
            cs.Close();
            byte[] decryptedData = ms.ToArray();
            return decryptedData;
        }

        /// <summary>
        /// Decrypt specified string.
        /// </summary>
        /// <param name="cipherText">Data to be decrypted.</param>
        /// <param name="Password">Custom key and IV will be generated with this value.</param>
        /// <returns>Decrypted string.</returns>
        public static string Decrypt(string cipherText, string Password)
        {
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
            byte[] decryptedData = EncryptDecrypt.Decrypt(cipherBytes, pdb.GetBytes(32), pdb.GetBytes(16));
            return Encoding.Unicode.GetString(decryptedData);
        }

        #endregion
    }

}
