/*
 * Downloads the page at the URL set by setUrl as text decoded from EUC-JP, sending a fixed user
 * agent, and returns it. Any exception yields the string "err_getHtml" instead, so callers must
 * check for that value.
 */
using System.Text;

using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Web;

public class getHtml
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
        // A new container is created per call, so cookies are never carried between calls.
        CookieContainer cookie = new CookieContainer();
        Encoding enc = Encoding.GetEncoding("euc-jp");
        string userAgent =
            "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; .NET CLR 1.1.4322)";

        // Catches a bad or null URL, network errors and HTTP error statuses alike.
        try
        {

            //HttpWebRequest の作成
            HttpWebRequest req =
                (HttpWebRequest)HttpWebRequest.Create(url);

            req.UserAgent = userAgent;
            req.CookieContainer = cookie;

            //サーバーからの応答を受信するための HttpWebResponse
            WebResponse res = req.GetResponse();

            try
            {
                //HTML を受信するための Stream
                Stream st = res.GetResponseStream();

                //受信したHTMLを読み込む
                StreamReader sr = new StreamReader(st, enc);

                string retStr = sr.ReadToEnd();

                // The reader is closed here; the finally block still closes the response on
                // return.
                sr.Close();
                return retStr;
            }
            finally
            {
                //例外のときも応答を閉じる
                res.Close();
            }
        }
        catch
        {
            return "err_getHtml";
        }
    }


}
