/*
 * Runs the encryption, page-fetch and page-detail helpers once each, using three command-line
 * arguments: text, key and URL.
 */
using System;

class Example
{
    /// <summary>
    /// 文字列・暗号鍵・URLを受け取り、ライブラリの各クラスを呼ぶ
    /// </summary>
    /// <param name="args">文字列 暗号鍵 URL</param>
    static void Main(string[] args)
    {
        //暗号と復号
        Enc enc = new Enc();
        // Fewer than three arguments make the args indexing throw IndexOutOfRangeException before
        // any output.
        enc.SetStrKey(args[0], args[1]);
        Console.WriteLine(enc.EncryptString());
        Console.WriteLine(enc.DecryptString());

        //HTMLの取得
        getHtml html = new getHtml();
        html.setUrl(args[2]);
        Console.WriteLine(html.res());

        //ページと応答の詳細の表示
        HttpWebResponse webres = new HttpWebResponse();
        webres.setUrl(args[2]);
        Console.WriteLine(webres.res());
    }
}
