using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts and decrypts the values of the settings file: AES with the SHA-256 of the key, a new
/// IV ahead of each value, written as Base64.
/// </summary>
internal static class SettingsCipher
{
    public static string Encrypt(string text, string key)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = DeriveKey(key);
            byte[] plain = Encoding.UTF8.GetBytes(text);
            byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
            byte[] result = new byte[aes.IV.Length + cipher.Length];
            aes.IV.CopyTo(result, 0);
            cipher.CopyTo(result, aes.IV.Length);
            return Convert.ToBase64String(result);
        }
    }

    /// <summary>
    /// The empty string, as a missing key reads, decrypts to the empty string.
    /// </summary>
    public static string Decrypt(string text, string key)
    {
        if (text.Length == 0)
        {
            return string.Empty;
        }
        byte[] data = Convert.FromBase64String(text);
        using (Aes aes = Aes.Create())
        {
            aes.Key = DeriveKey(key);
            byte[] iv = new byte[aes.BlockSize / 8];
            Array.Copy(data, iv, iv.Length);
            aes.IV = iv;
            byte[] plain = aes.CreateDecryptor().TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
            return Encoding.UTF8.GetString(plain);
        }
    }

    private static byte[] DeriveKey(string key)
    {
        using (SHA256 sha = SHA256.Create())
        {
            return sha.ComputeHash(Encoding.UTF8.GetBytes(key));
        }
    }
}
