/*
 * Encrypts strings with DES and returns the ciphertext as uppercase hex, and DecryptString parses
 * that hex back to bytes and reverses the cipher. Both methods take their key and IV from the same
 * UTF-8 bytes of the static key field. A round trip only works while both sides use that same key
 * and encoding. DES needs an 8-byte key and IV, so the key string must encode to exactly 8 UTF-8
 * bytes or the setters throw.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
public class DESHelper
{
    //秘钥
    private static string key = "CHANGEME";

    /// <summary>
    /// 加密
    /// </summary>
    public static string EncryptString(string pToEncrypt)
    {
        // Null or empty input returns null rather than an empty ciphertext.
        if (string.IsNullOrEmpty(pToEncrypt))
        {
            return null;
        }

        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        //把字符串放到byte数组中
        byte[] inputByteArray = Encoding.UTF8.GetBytes(pToEncrypt);
        //建立加密对象的密钥和偏移量 
        des.Key = Encoding.UTF8.GetBytes(key);
        des.IV = Encoding.UTF8.GetBytes(key);
        MemoryStream ms = new MemoryStream();
        CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
        cs.Write(inputByteArray, 0, inputByteArray.Length);
        // FlushFinalBlock pads and writes the last block; without it ms would lack the final
        // bytes.
        cs.FlushFinalBlock();
        StringBuilder ret = new StringBuilder();
        foreach (byte b in ms.ToArray())
        {
            // Each byte becomes two uppercase hex digits, so byte 0x0A becomes "0A" and the output
            // is twice the ciphertext length.
            ret.AppendFormat("{0:X2}", b);
        }
        return ret.ToString();
    }

    /// <summary>
    /// 解密
    /// </summary>
    public static string DecryptString(string pToDecrypt)
    {
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        // Each pair of hex characters gives one byte, and a trailing odd character is dropped by
        // the integer division. Null input throws here.
        byte[] inputByteArray = new byte[pToDecrypt.Length / 2];
        for (int x = 0; x < pToDecrypt.Length / 2; x++)
        {
            int i = (System.Convert.ToInt32(pToDecrypt.Substring(x * 2, 2), 16));
            inputByteArray[x] = (byte)i;
        }
        des.Key = Encoding.UTF8.GetBytes(key);
        des.IV = Encoding.UTF8.GetBytes(key);
        MemoryStream ms = new MemoryStream();
        CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
        cs.Write(inputByteArray, 0, inputByteArray.Length);
        // Input that EncryptString did not produce under this key can fail the padding check here
        // and throw.
        cs.FlushFinalBlock();
        return System.Text.Encoding.UTF8.GetString(ms.ToArray());
    }
}
