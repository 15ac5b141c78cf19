/*
 * Checks that Enc maps a text and key to a fixed Base64 ciphertext, and that this ciphertext maps
 * back to the text.
 */
using Xunit;

public class EncTests
{
    /// <summary>
    /// 鍵が8バイトより短い(詰める)場合と長い(畳む)場合の暗号と復号
    /// </summary>
    [Theory]
    [InlineData("日本語テキスト", "key", "8Q42dWB439HIxjTcRnPXR5+HgMyw6MNN")]
    [InlineData("Hello, World", "0123456789", "EiejoASNF4nF9tAv2uX/kg==")]
    public void EncryptsAndDecryptsWithResizedKey(string text, string key, string base64)
    {
        Enc enc = new Enc();
        enc.SetStrKey(text, key);
        Assert.Equal(base64, enc.EncryptString());

        // A separate instance shows that decryption needs only the ciphertext and key, with no
        // state left over from encryption.
        Enc dec = new Enc();
        dec.SetStrKey(base64, key);
        Assert.Equal(text, dec.DecryptString());
    }
}
