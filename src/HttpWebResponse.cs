/*
 * Sends a GET to the URL given by setUrl, prints the body (decoded as Shift-JIS) and several
 * response properties to the console, and returns the status description. The class shares its
 * name with System.Net.HttpWebResponse, so res refers to the framework types by their full names.
 * setUrl must be called before res, because the Uri constructor throws on a null URL.
 */
using System;
using System.Text;

using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Web;

public class HttpWebResponse
{
    private string url;

    /// <summary>
    /// 対象URL
    /// </summary>
    /// <param name="setUrl"></param>
    public void setUrl(string setUrl)
    {
        url = setUrl;
    }

    /// <summary>
    /// 返却
    /// </summary>
    /// <returns></returns>
    public string res()
    {
        //GetするURI文字列
        System.Uri myUri = new Uri(url);
        //HttpWebRequestの作成
        System.Net.HttpWebRequest webreq =
            (System.Net.HttpWebRequest)System.Net.WebRequest.Create(myUri);
        //メソッドにGETを指定
        webreq.Method = "GET";

        //サーバーからの応答を受信するためのHttpWebResponseを取得
        System.Net.HttpWebResponse webres =
            (System.Net.HttpWebResponse)webreq.GetResponse();

        // The try starts after GetResponse, so a WebException from an error status propagates, and
        // no response exists to close.
        try
        {
            //応答データを受信するためのStreamを取得
            System.IO.Stream st = webres.GetResponseStream();
            //Streamを読み込むためのStreamReaderを作成
            System.IO.StreamReader sr = new System.IO.StreamReader(st,
                System.Text.Encoding.GetEncoding("Shift-JIS"));
            //受信したHTMLデータを表示
            Console.WriteLine(sr.ReadToEnd());
            Console.WriteLine(@"--------------------------------------------------");
            // CharacterSet is only printed; the body above was decoded as Shift-JIS whatever it
            // says.
            Console.WriteLine("\tCharacterSet :\t{0}", webres.CharacterSet);
            Console.WriteLine("\tContentEncoding :\t{0}", webres.ContentEncoding);
            Console.WriteLine("\tContentLength :\t{0}", webres.ContentLength);
            Console.WriteLine("\tLastModified :\t{0}", webres.LastModified);
            Console.WriteLine("\tMethod :\t{0}", webres.Method);
            Console.WriteLine("\tProtocolVersion :\t{0}", webres.ProtocolVersion);
            Console.WriteLine("\tResponseUri :\t{0}", webres.ResponseUri);
            Console.WriteLine("\tServer :\t{0}", webres.Server);
            Console.WriteLine("\tStatusCode :\t{0}", webres.StatusCode);
            Console.WriteLine("\tStatusDescription :\t{0}", webres.StatusDescription);
            // For a 200 response this is typically "OK".
            return webres.StatusDescription;
        }
        finally
        {
            //例外のときも応答を閉じる
            webres.Close();
        }
    }

}
