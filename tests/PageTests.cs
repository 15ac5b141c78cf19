/*
 * Runs the page helpers against a one-shot local HTTP server. Serve binds an HttpListener to a
 * free loopback port and answers a single request on a background task. That task returns the
 * request's User-Agent. The serving tests call res() synchronously, then await the task before
 * asserting.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

public class PageTests
{
    /// <summary>
    /// 127.0.0.1の空きポート
    /// </summary>
    static int FreePort()
    {
        TcpListener tcp = new TcpListener(IPAddress.Loopback, 0);
        tcp.Start();
        int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
        // Only the port number is kept, and the port is released so that HttpListener can bind it.
        tcp.Stop();
        return port;
    }

    /// <summary>
    /// ページを一度だけ返す。受けた要求のUser-Agentを返す
    /// </summary>
    static Task<string> Serve(string html, Encoding enc, out string url)
    {
        url = "http://127.0.0.1:" + FreePort() + "/";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        return Task.Run(() =>
        {
            HttpListenerContext context = listener.GetContext();
            byte[] body = enc.GetBytes(html);
            context.Response.ContentType = "text/html; charset=" + enc.WebName;
            //接続を使い回さない(MonoではStopが次の空の応答を書き足すことがある)
            context.Response.KeepAlive = false;
            // This is the byte count, not the character count, because euc-jp and shift_jis use
            // several bytes per Japanese character.
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
            listener.Stop();
            return context.Request.UserAgent;
        });
    }

    [Fact]
    public async Task GetHtmlReturnsEucJpPage()
    {
        string html = "<html><body>日本語のページ</body></html>";
        string url;
        Task<string> userAgent = Serve(html, Encoding.GetEncoding("euc-jp"), out url);

        getHtml page = new getHtml();
        page.setUrl(url);
        Assert.Equal(html, page.res());
        Assert.Equal("Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; .NET CLR 1.1.4322)", await userAgent);
    }

    [Fact]
    public void GetHtmlReturnsErrWhenNothingListens()
    {
        getHtml page = new getHtml();
        // Nothing listens on a just-released port, so the connection fails and res returns the
        // error string rather than throwing.
        page.setUrl("http://127.0.0.1:" + FreePort() + "/");
        Assert.Equal("err_getHtml", page.res());
    }

    [Fact]
    public async Task HttpWebResponsePrintsShiftJisPageAndDetails()
    {
        string url;
        Task<string> served = Serve("<html><body>シフトJISのページ</body></html>", Encoding.GetEncoding("shift_jis"), out url);
        // Output is captured because the page and its details are printed, while res returns only
        // the status text.
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            HttpWebResponse page = new HttpWebResponse();
            page.setUrl(url);
            Assert.Equal("OK", page.res());
        }
        finally
        {
            // The console is restored in finally so that a failing assertion does not leave later
            // tests writing into the buffer.
            Console.SetOut(console);
        }
        await served;
        Assert.Contains("シフトJISのページ", printed.ToString());
        Assert.Contains("\tStatusCode :\tOK", printed.ToString());
    }
}
