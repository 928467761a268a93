/*
 * Sends HTTP requests through HttpWebRequest and returns the result as an Uno HttpResponse. The
 * public Execute builds the URL, method and body from an HttpRequest. The private Execute copies
 * headers onto the web request and then takes one of two paths. The synchronous path writes the
 * body, reads the response and maps it. The callback path chains the request-stream and response
 * callbacks on other threads, hands the mapped response to the caller's callback and returns null.
 * AllDone and callbackError_ are per-instance state, and each callback-based call resets them
 * before it starts.
 */
using System;
using System.Net;
using System.Threading;
using System.IO;
using Uno.Collections;
using Uno.Compiler.Internal;
using Uno.Text;

namespace Uno.Net
{
    public class HttpClient
    {
        private string baseUrl_;
        /// <summary>
        /// Each instance has its own. The callback path blocks on it until GetResponseCallback
        /// sets it, or until a callback that failed sets it after keeping the error in
        /// callbackError_.
        /// </summary>
        private readonly ManualResetEvent AllDone = new ManualResetEvent(false);
        /// <summary>
        /// Holds the exception from a failed callback. The waiting caller reads it once AllDone is
        /// set, and each callback-based call clears it first.
        /// </summary>
        private Exception callbackError_;

        public HttpClient() { }

        public HttpClient(string baseUrl)
        {
            BaseUrl = baseUrl;
        }

        public HttpResponse Execute(HttpRequest request)
        {
            return Execute(request, null);
        }

        public HttpResponse Execute(HttpRequest request, Action<HttpResponse> responseCallback)
        {
            // StripTrailingSlash removes one slash, so base "base/" and resource "/items" join as
            // "base/items"; Resource is appended as it is.
            var url = StripTrailingSlash(BaseUrl) + request.Resource;

            if (request.Method == HttpMethod.Get)
            {
                // "?" is added to every GET, so a request with no query ends in "?".
                url += "?" + request.GetQuerystring();
            }

            // The enum name in upper case, so HttpMethod.Post becomes "POST".
            var method = request.Method.ToString().ToUpper();
            string body = null;
            if (request.Method == HttpMethod.Post || request.Method == HttpMethod.Put)
            {
                body = request.BuildBody();

                // ContentLength counts the UTF-8 bytes of the body that is sent, not characters.
                // For example, "héllo" is 5 characters but 6 bytes.
                request.ContentLength = Utf8.Encode(body).Length;
            }

            return Execute(url, method, request.Headers, body, responseCallback);
        }

        private string StripTrailingSlash(string value)
        {
            // Removes only one slash: "a//" becomes "a/". An empty value makes the start index -1,
            // so Substring throws.
            return (value.Substring(value.Length - 1, 1) == "/") ? value.Substring(0, value.Length - 1) : value;
        }

        private HttpResponse Execute(string url, string method, Dictionary<string, string> headers, string body, Action<HttpResponse> responseCallback)
        {
            var http = (HttpWebRequest)WebRequest.Create(url);
            // Gzip and deflate bodies are decompressed before Map reads the stream, so
            // ContentBytes holds the decoded body.
            http.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            http.Method = method;
            // Headers are applied before any stream or response is started, because HttpWebRequest
            // refuses header changes once the request has begun.
            Map(http, headers);

            if (responseCallback != null)
            {
                // The caller's thread waits on AllDone while the request and response callbacks
                // run on other threads, and the method then returns null, or throws what ended the
                // request, as the synchronous path does. A request without a body (GET) opens no
                // request stream.
                AllDone.Reset();
                callbackError_ = null;
                var state = Tuple.Create(http, body, responseCallback);
                if (body != null) http.BeginGetRequestStream(GetRequestStreamCallback, state);
                else http.BeginGetResponse(GetResponseCallback, state);
                AllDone.WaitOne();
                if (callbackError_ != null) throw callbackError_;
                return null;
            }
            else
            {
                // The body is written first, then GetResponse sends the request and waits. For an
                // error status GetResponse throws a WebException, which reaches the caller
                // unmapped.
                WriteRequestBody(http, body);

                var response = (HttpWebResponse)http.GetResponse();
                try
                {
                    return Map(response);
                }
                finally
                {
                    // Map has already read the whole stream into memory, so disposing here loses
                    // no data.
                    if (response != null) ((IDisposable)response).Dispose();
                }
            }
        }

        private static void WriteRequestBody(HttpWebRequest request, string body)
        {
            // A null or empty body opens no request stream. The callback path, by contrast, opens
            // one for any non-null body, including "".
            if (!string.IsNullOrEmpty(body))
            {
                var buffer = System.Text.Encoding.UTF8.GetBytes(body);
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(buffer, 0, buffer.Length);
                }
            }
        }

        private HttpResponse Map(HttpWebResponse response)
        {
            using (var stream = response.GetResponseStream())
            {
                byte[] bytes;
                using (var memory = new MemoryStream())
                {
                    // The whole body is copied into memory, so ContentBytes holds all of it even
                    // when no length header was sent.
                    stream.CopyTo(memory);
                    bytes = memory.ToArray();
                }

                // ContentLength is the header value narrowed to int, and -1 when the server sent
                // none, which HttpResponse.Content reads as unknown. StatusCode is cast to Uno's
                // enum by number.
                return new HttpResponse
                {
                    ContentBytes = new Buffer(new ByteArrayBufferHandle(bytes)),
                    ContentLength = (int)response.ContentLength,
                    ContentType = response.ContentType,
                    ContentEncoding = response.ContentEncoding,
                    Server = response.Server,
                    StatusCode = (Uno.Net.HttpStatusCode)response.StatusCode,
                    StatusDescription = response.StatusDescription,
                    Headers = Map(response.Headers),
                };
            }
        }

        private void GetResponseCallback(IAsyncResult asynchronousResult)
        {
            var tuple = (Tuple<HttpWebRequest, string, Action<HttpResponse>>)asynchronousResult.AsyncState;
            try
            {
                // The caller's callback runs inside the using block, so the response is disposed
                // once the callback returns. An exception thrown by the callback is caught below,
                // like a network error.
                using (HttpWebResponse response = (HttpWebResponse)tuple.Item1.EndGetResponse(asynchronousResult))
                {
                    tuple.Item3(Map(response));
                }
            }
            catch (Exception e)
            {
                // An error status or a failed connection is thrown again on the caller's thread.
                callbackError_ = e;
            }
            // Set on both success and failure, releasing the caller's WaitOne.
            AllDone.Set();
        }

        private void GetRequestStreamCallback(IAsyncResult asynchronousResult)
        {
            var tuple = (Tuple<HttpWebRequest, string, Action<HttpResponse>>)asynchronousResult.AsyncState;
            var http = tuple.Item1;
            try
            {
                // The body must be written, to the stream this request began, before
                // BeginGetResponse starts sending the request.
                var buffer = System.Text.Encoding.UTF8.GetBytes(tuple.Item2);
                using (var stream = http.EndGetRequestStream(asynchronousResult))
                {
                    stream.Write(buffer, 0, buffer.Length);
                }
                // AllDone stays unset on success; GetResponseCallback sets it when the response
                // arrives.
                http.BeginGetResponse(GetResponseCallback, tuple);
            }
            catch (Exception e)
            {
                callbackError_ = e;
                AllDone.Set();
            }
        }

        private void Map(HttpWebRequest request, Dictionary<string, string> headers)
        {
            foreach (var header in headers)
            {
                // Restricted headers are applied through their properties, because Headers.Set
                // throws for them.
                switch (header.Key.ToLowerInvariant())
                {
                    // Date and Host are dropped; Host comes from the URL.
                    case "date":
                    case "host":
                        break;
                    case "accept": request.Accept = header.Value; break;
                    case "connection":
                        // HttpWebRequest refuses "keep-alive" and "close" as Connection values; they are KeepAlive.
                        if (header.Value.ToLowerInvariant() == "keep-alive") request.KeepAlive = true;
                        else if (header.Value.ToLowerInvariant() == "close") request.KeepAlive = false;
                        else request.Connection = header.Value;
                        break;
                    case "content-length": request.ContentLength = Convert.ToInt64(header.Value); break;
                    case "content-type": request.ContentType = header.Value; break;
                    case "expect": request.Expect = header.Value; break;
                    // Parsed with the current culture's date rules.
                    case "if-modified-since": request.IfModifiedSince = Convert.ToDateTime(header.Value); break;
                    // Must be a plain number: "100" asks for byte 100 to the end, while
                    // "bytes=0-99" makes Convert.ToInt64 throw.
                    case "range": request.AddRange(Convert.ToInt64(header.Value)); break;
                    case "referer": request.Referer = header.Value; break;
                    case "transfer-encoding": request.TransferEncoding = header.Value; break;
                    case "user-agent": request.UserAgent = header.Value; break;
                    default: request.Headers.Set(header.Key, header.Value); break;
                }
            }
        }

        private Dictionary<string, string> Map(WebHeaderCollection headers)
        {
            var target = new Dictionary<string, string>();
            foreach (string key in headers.AllKeys)
            {
                // The indexer joins repeated headers with commas, so each name appears once.
                target.Add(key, headers[key]);
            }
            return target;
        }

        private void MapHeaders(HttpResponse response, string headers)
        {
            // Splits on '\n' only, so "Server: x\r" gives name "Server" and value " x\r", keeping
            // the leading space and the carriage return. A line without ':' becomes a name with
            // value "".
            var headersData = headers.Split(new char[] { '\n' });
            var n = headersData.Length;
            for (var i = 0; i < n; i++)
            {
                var header = headersData[i];
                var pos = header.IndexOf(':');
                if (pos < 0)
                {
                    response.Headers.Add(header, "");
                }
                else
                {
                    var headerName = header.Substring(0, pos);
                    var headerValue = header.Substring(pos + 1);
                    response.Headers.Add(headerName, headerValue);
                }
            }
        }

        /// <summary>
        /// The setter does not check the value; StripTrailingSlash later needs a non-empty string.
        /// </summary>
        public string BaseUrl
        {
            get { return baseUrl_; }
            set { baseUrl_ = value; }
        }
    }
}
