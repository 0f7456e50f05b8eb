/*
 * Turns text into AES ciphertext encoded as Base64 and back, with both methods deriving the same
 * key and IV from one passphrase, so decryption needs the passphrase used for encryption. Any
 * exception, including one from null input, is swallowed and yields an empty string.
 */
using System;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Windows;

namespace CS_CommonAPI
{
    //--　暗号クラス　----------------------------------
    public static class C_Encrypt
    {
        /// <summary>
        /// 指定された文字列をAES暗号のBase64形式に変換します．
        /// </summary>
        /// <param name="SourceStr">暗号したい文字列</param>
        /// <param name="CryptoKey">暗号キー</param>
        /// <returns>変換後の文字列,失敗した場合""</returns>
        public static string EncryptBase64(string SourceStr, string CryptoKey)
        {
            // Stays empty unless every step succeeds, so callers get "" on any failure.
            string Ret = "";
            try
            {
                using AesCryptoServiceProvider tAESCSP = new AesCryptoServiceProvider();
                using MD5CryptoServiceProvider MD5Key = new MD5CryptoServiceProvider();
                using SHA256CryptoServiceProvider SHA256Key = new SHA256CryptoServiceProvider();
                // SHA-256 gives 32 bytes, which selects AES-256; MD5 gives 16 bytes, exactly the
                // AES block size the IV requires.
                byte[] Key = SHA256Key.ComputeHash(Encoding.UTF8.GetBytes(CryptoKey));
                byte[] IV = MD5Key.ComputeHash(Encoding.UTF8.GetBytes(CryptoKey));
                tAESCSP.Key = Key;
                tAESCSP.IV = IV;

                byte[] src = Encoding.UTF8.GetBytes(SourceStr);

                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream Encryptor = new CryptoStream(ms, tAESCSP.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        Encryptor.Write(src, 0, src.Length);
                        // Writes the PKCS7-padded last block; without it ms would lack that block.
                        // Example: 5 UTF-8 bytes pad to 16, giving 24 Base64 characters, and empty
                        // text still yields one 16-byte block.
                        Encryptor.FlushFinalBlock();
                        // The Base64 text follows a fixed marker prefix.
                        Ret = "!!MSI!!" + Convert.ToBase64String(ms.ToArray());
                    }
                }
            }
            catch { }
            return Ret;
        }
        /// <summary>
        /// 指定された文字列をAES暗号のBase64形式を復号化します．
        /// </summary>
        /// <param name="SourceStr">復号したい文字列</param>
        /// <param name="CryptoKey">暗号キー</param>
        /// <returns>変換後の文字列,失敗した場合""</returns>
        public static string DecryptBase64(string SourceStr, string CryptoKey)
        {
            string Ret = "";
            try
            {
                using AesCryptoServiceProvider tAESCSP = new AesCryptoServiceProvider();
                using MD5CryptoServiceProvider MD5Key = new MD5CryptoServiceProvider();
                using SHA256CryptoServiceProvider SHA256Key = new SHA256CryptoServiceProvider();
                // This must match the derivation in EncryptBase64 exactly, or the ciphertext
                // cannot be decrypted.
                byte[] Key = SHA256Key.ComputeHash(Encoding.UTF8.GetBytes(CryptoKey));
                byte[] IV = MD5Key.ComputeHash(Encoding.UTF8.GetBytes(CryptoKey));
                tAESCSP.Key = Key;
                tAESCSP.IV = IV;

                // Malformed Base64 throws FormatException here, which the catch below turns into
                // "".
                byte[] src = Convert.FromBase64String(SourceStr);
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream Decryptor = new CryptoStream(ms, tAESCSP.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        Decryptor.Write(src, 0, src.Length);
                        // Checks and removes the padding; a wrong passphrase usually throws
                        // CryptographicException here, so the result stays "".
                        Decryptor.FlushFinalBlock();
                        Ret = Encoding.UTF8.GetString(ms.ToArray());
                    }
                }
            }
            catch { }
            return Ret;
        }
    }
}
