/*
 * Encrypts a stored string with DES and returns it as Base64, and decrypts Base64 back to text.
 * SetStrKey must be called first. EncryptString then replaces the stored string with its
 * ciphertext, so DecryptString on the same instance returns the original text. Both methods derive
 * the DES key and IV from the same UTF-8 key bytes through ResizeBytesArray, so they agree while
 * the key text is unchanged.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

public class Enc
{
    /// <summary>
    /// Holds the input text, and after EncryptString the Base64 ciphertext, which DecryptString
    /// reads.
    /// </summary>
    private string str;     //処理対象文字列
    private string key;     //暗号鍵

    /// <summary>
    /// 処理対象文字列と暗号鍵をセットする。
    /// </summary>
    /// <param name="setStr"></param>
    /// <param name="setKey"></param>
    public void SetStrKey(string setStr, string setKey)
    {
        str = setStr;
        key = setKey;
    }

    /// <summary>
    /// 暗号
    /// </summary>
    /// <returns></returns>
    public string EncryptString()
    {
        // 暗号化
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(str);

        // DESCryptoServiceProviderを使用して暗号化
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        byte[] bMyKey = System.Text.Encoding.UTF8.GetBytes(key);
        // DES key and IV are both 8 bytes, so the key and the IV receive identical resized bytes.
        des.Key = ResizeBytesArray(bMyKey, des.Key.Length);
        des.IV = ResizeBytesArray(bMyKey, des.IV.Length);

        MemoryStream msEncrypt = new MemoryStream();
        ICryptoTransform encryptor = des.CreateEncryptor();
        CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
        csEncrypt.Write(bytes, 0, bytes.Length);
        // Writes the padded final block; without it the last partial block would be missing from
        // the output.
        csEncrypt.FlushFinalBlock();

        // 暗号化されたデータをbyte配列として取得し、base64に変換
        byte[] outBuff = msEncrypt.ToArray();
        csEncrypt.Close();
        msEncrypt.Close();
        // Overwriting str lets a following DecryptString call on this instance reverse the result.
        str = Convert.ToBase64String(outBuff);
        return str;
    }

    /// <summary>
    /// 復号
    /// </summary>
    /// <returns></returns>
    public string DecryptString()
    {
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        byte[] bMyKey = System.Text.Encoding.UTF8.GetBytes(key);
        des.Key = ResizeBytesArray(bMyKey, des.Key.Length);
        des.IV = ResizeBytesArray(bMyKey, des.IV.Length);

        // 暗号化文字列をbyte配列に変換
        byte[] encrypted = Convert.FromBase64String(str);

        // 変換されたbyte配列を復号化
        MemoryStream msDecrypt = new MemoryStream(encrypted);
        ICryptoTransform decryptor = des.CreateDecryptor();
        CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
        StreamReader srDecrypt = new StreamReader(csDecrypt, Encoding.UTF8);
        string decryptedString = srDecrypt.ReadToEnd();
        srDecrypt.Close();
        csDecrypt.Close();
        msDecrypt.Close();
        return decryptedString;
    }

    /// <summary>
    /// DES暗号鍵のサイズ調整メソッド
    /// </summary>
    /// <param name="bytes"></param>
    /// <param name="newSize"></param>
    /// <returns></returns>
    static byte[] ResizeBytesArray(byte[] bytes, int newSize)
    {
        byte[] newBytes = new byte[newSize];

        // Shorter input is copied and the rest stays zero, e.g. a 5-byte key gives those 5 bytes
        // followed by 3 zeros.
        if (bytes.Length <= newSize)
        {
            for (int i = 0; i < bytes.Length; i++)
            {
                newBytes[i] = bytes[i];
            }
        }
        else
        {
            int pos = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
                // Longer input wraps and is XORed in, e.g. a 10-byte key folded into 8 XORs bytes
                // 8 and 9 into positions 0 and 1.
                newBytes[pos++] ^= bytes[i];
                if (pos >= newBytes.Length)
                {
                    pos = 0;
                }
            }
        }

        return newBytes;
    }
}
