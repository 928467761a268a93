/*
 * Runs Uno.Net's HttpClient against a real HttpListener on the loopback address and checks both
 * ends of each exchange: query encoding, bodies with their content type and byte length, chunked
 * answers, callbacks, error statuses and JSON or XML parsing. Each test builds a LocalServer, sets
 * its answer fields, executes a request and then reads the fields the server filled in while
 * serving it. Every request overwrites those recorded fields, so a test reads them right after the
 * call that caused them.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using Uno.Data;
using Uno.Net;
using Xunit;
using HttpStatusCode = Uno.Net.HttpStatusCode;

public class NetTests
{
    /// An HttpListener on 127.0.0.1 at a free port that answers every request with Status,
    /// AnswerType and Answer, after Delay milliseconds, and keeps what it saw of the last request.
    sealed class LocalServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        public readonly string Url;
        public int Status = 200, Delay;
        public bool Chunked;
        public string AnswerType = "text/plain; charset=utf-8", Answer = "";
        public string Method, Path, Query, ContentType, Body;
        public long ContentLength;

        public LocalServer()
        {
            // Port 0 asks the OS for a free port, which is read back from the endpoint before the
            // probe releases it for the listener to claim.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            // HttpListener prefixes must end in a slash, and Url ends in one; the same Url is the
            // base address the tests give HttpClient.
            _listener.Prefixes.Add(Url);
            _listener.Start();
            // Starts the accept loop, and each Serve call arms it again for the next request.
            _listener.BeginGetContext(Serve, null);
        }

        void Serve(IAsyncResult result)
        {
            HttpListenerContext context;
            // EndGetContext throws once Dispose has closed the listener, and returning here ends
            // the loop without rearming it.
            try { context = _listener.EndGetContext(result); }
            catch (Exception) { return; }
            // Armed again before this request is handled, so the next one can be accepted while
            // this one sleeps for Delay.
            _listener.BeginGetContext(Serve, null);
            var request = context.Request;
            Method = request.HttpMethod;
            Path = request.Url.AbsolutePath;
            Query = request.Url.Query;
            ContentType = request.ContentType;
            ContentLength = request.ContentLength64;
            // The whole body is read before answering; a request without a body leaves Body as an
            // empty string.
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                Body = reader.ReadToEnd();
            // The length is taken in UTF-8 bytes, not characters: "héllo" is 5 characters but 6
            // bytes, since é takes two.
            var bytes = Encoding.UTF8.GetBytes(Answer);
            // Delay defaults to 0, which only yields the thread.
            System.Threading.Thread.Sleep(Delay);
            context.Response.StatusCode = Status;
            context.Response.ContentType = AnswerType;
            // A chunked answer comes with no length.
            if (Chunked) context.Response.SendChunked = true;
            else context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }

    /// <summary>
    /// Builds a POST to /items with a JSON content type and a keep-alive header, which callers
    /// change afterwards as needed.
    /// </summary>
    static HttpRequest Post(string body)
    {
        var request = new HttpRequest { Resource = "/items", Method = HttpMethod.Post, Body = body };
        request.Headers.Add("Content-Type", "application/json");
        request.Headers.Add("Connection", "keep-alive");
        return request;
    }

    [Fact]
    public void GetSendsItsQueryAndGivesTheAnswer()
    {
        using (var server = new LocalServer { Answer = "héllo" })
        {
            var request = new HttpRequest { Resource = "/items", Method = HttpMethod.Get };
            request.Parameters.Add("q", "a b");
            request.Parameters.Add("n", "1");
            // Parameters on a GET go into the query string in the order they were added, and the
            // space is encoded as %20 rather than '+'.
            var response = new HttpClient(server.Url).Execute(request);
            Assert.Equal("GET", server.Method);
            Assert.Equal("/items", server.Path);
            Assert.Equal("?q=a%20b&n=1", server.Query);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("text/plain; charset=utf-8", response.Headers["Content-Type"]);
            Assert.Equal("héllo", response.Content);

            // Of unknown length, read in 256-byte pieces: the é straddles the first two.
            server.Chunked = true;
            // That is 255 one-byte characters followed by é's two bytes, 257 in all, so the first
            // 256-byte read ends on é's first byte and its second byte arrives in the next read.
            server.Answer = new string('a', 255) + "é";
            Assert.Equal(server.Answer, new HttpClient(server.Url).Execute(request).Content);
        }
    }

    [Fact]
    public void PostSendsItsBodyWithContentTypeAndLength()
    {
        using (var server = new LocalServer { Answer = "ok" })
        {
            var response = new HttpClient(server.Url).Execute(Post("{\"a\":\"é\"}"));
            Assert.Equal("POST", server.Method);
            Assert.Equal("{\"a\":\"é\"}", server.Body);
            Assert.Equal("application/json", server.ContentType);
            // {"a":"é"} is 9 characters, but é takes two UTF-8 bytes, so the body is 10 bytes
            // long.
            Assert.Equal(10, server.ContentLength);
            Assert.Equal("ok", response.Content);

            // The Connection header is replaced rather than added a second time, and the body
            // still arrives over a connection the client asks to close.
            var closing = Post("{}");
            closing.Headers["Connection"] = "close";
            Assert.Equal("ok", new HttpClient(server.Url).Execute(closing).Content);
            Assert.Equal("{}", server.Body);
        }
    }

    [Fact]
    public void EachRequestWithACallbackWaitsForItsAnswer()
    {
        using (var server = new LocalServer())
        {
            var client = new HttpClient(server.Url);
            // Post(null) sends no JSON body, so the parameter travels as the form body and the
            // server receives name=second.
            var form = Post(null);
            form.Parameters.Add("name", "second");
            // Each answer is the request's own Method text, so the content the callback sees shows
            // it received the answer to this request and not to an earlier one.
            foreach (var request in new[] { new HttpRequest { Resource = "/items" }, form })
            {
                server.Answer = request.Method.ToString();
                string seen = null;
                // When a callback is given, Execute returns null and must not return until the
                // callback has run, because seen is checked straight afterwards.
                Assert.Null(client.Execute(request, response => seen = response.Content));
                Assert.Equal(request.Method.ToString(), seen);
            }
            Assert.Equal("name=second", server.Body);

            // One waiting for a slow answer is not let go by another client's answer.
            using (var slow = new LocalServer { Answer = "slow", Delay = 500 })
            {
                string seen = null, seenOnReturn = null;
                // The second thread waits 500 ms on the slow server while the main thread finishes
                // a quick request to the other server 100 ms in. seenOnReturn captures seen at the
                // moment Execute returns, so it holds "slow" only if that return waited for its
                // own answer.
                var waiting = new System.Threading.Thread(() =>
                {
                    new HttpClient(slow.Url).Execute(new HttpRequest { Resource = "/" }, response => seen = response.Content);
                    seenOnReturn = seen;
                });
                waiting.Start();
                System.Threading.Thread.Sleep(100);
                client.Execute(new HttpRequest { Resource = "/" }, response => { });
                waiting.Join();
                Assert.Equal("slow", seenOnReturn);
            }
        }
    }

    [Fact]
    public void NotFoundThrowsWithTheStatus()
    {
        using (var server = new LocalServer { Status = 404 })
        {
            // A 404 comes out of Execute as a WebException whose Response still carries the status
            // code.
            var error = Assert.Throws<WebException>(() => new HttpClient(server.Url).Execute(new HttpRequest { Resource = "/none" }));
            Assert.Equal(System.Net.HttpStatusCode.NotFound, ((HttpWebResponse)error.Response).StatusCode);
            // With a callback too, on the caller's thread, and the callback is not called.
            error = Assert.Throws<WebException>(() => new HttpClient(server.Url).Execute(new HttpRequest { Resource = "/none" }, response => Assert.True(false, "called")));
            Assert.Equal(System.Net.HttpStatusCode.NotFound, ((HttpWebResponse)error.Response).StatusCode);
        }
    }

    [Fact]
    public void JsonAndXmlAnswersParseAndMalformedOnesThrow()
    {
        using (var server = new LocalServer { Answer = "{\"name\":\"lorsara\",\"sizes\":[1,2]}" })
        {
            var client = new HttpClient(server.Url);
            // GetJson turns the JSON answer into an element tree: object keys become elements, and
            // an array's items become child elements that are read as text.
            var json = client.Execute(new HttpRequest { Resource = "/" }).GetJson.Root;
            Assert.Equal("lorsara", json.Element("name").Value);
            Assert.Equal(new[] { "1", "2" }, json.Element("sizes").Elements().Select(item => item.Value));
            server.Answer = "<flower petals=\"5\"><name>lorsara</name></flower>";
            var xml = client.Execute(new HttpRequest { Resource = "/" }).GetXml.Root;
            Assert.Equal("5", xml.Attribute("petals").Value);
            Assert.Equal("lorsara", xml.Element("name").Value);
        }
        // Malformed input in either format throws XmlException, and that includes JSON.
        Assert.Throws<XmlException>(() => DataNode.ParseJson("{\"name\":"));
        Assert.Throws<XmlException>(() => new XmlDataNode("<flower>"));
    }
}
