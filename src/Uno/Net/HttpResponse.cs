/*
 * Holds one HTTP response. HttpClient.Map fills it through the internal setters. Content decodes
 * the stored bytes as UTF-8. GetXml and GetJson parse that text once and share one cached field,
 * _data, so whichever is read first fixes the node that both return afterwards.
 */
using System;
using Uno.Collections;
using Uno.Data;
using Uno.Compiler.Internal;
using Uno.Text;

namespace Uno.Net
{
    public class HttpResponse
    {
        /// <summary>
        /// Shared cache for GetXml and GetJson; null until either one is first read.
        /// </summary>
        private DataNode _data = null;
        private Dictionary<string, string> headers_;
        private HttpStatusCode statusCode_;
        private HttpRequest request_;

        /// <summary>
        /// Starts with an empty header map, which HttpClient.Map replaces with the response's
        /// headers.
        /// </summary>
        public HttpResponse()
        {
            Headers = new Dictionary<string, string>();
        }

        public Dictionary<string, string> Headers
        {
            get { return headers_; }
            set { headers_ = value; }
        }

        public HttpStatusCode StatusCode
        {
            get { return statusCode_; }
            set { statusCode_ = value; }
        }

        public HttpRequest Request
        {
            get { return request_; }
            set { request_ = value; }
        }

        private string _contentEncoding;
        private int _contentLength;
        private string _contentType;
        private string _errorMessage;
        private Buffer _buffer;
        private string _server;
        private string _statusDescription;

        public string ContentEncoding
        {
            get { return _contentEncoding; }
            internal set { _contentEncoding = value; }
        }
        public int ContentLength
        {
            get { return _contentLength; }
            internal set { _contentLength = value; }
        }
        public string ContentType
        {
            get { return _contentType; }
            internal set { _contentType = value; }
        }
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }
        public Buffer ContentBytes
        {
            get { return _buffer; }
            internal set { _buffer = value; }
        }
        public string Server
        {
            get { return _server; }
            internal set { _server = value; }
        }
        public string StatusDescription
        {
            get { return _statusDescription; }
            internal set { _statusDescription = value; }
        }

        /// <summary>
        /// Decoded again on every read. A negative ContentLength means the length is unknown: bytes
        /// are read in 256-byte chunks until an empty chunk comes back, and decoded together, so
        /// that a character split between two chunks stays whole. Otherwise exactly ContentLength
        /// bytes are read, and 0 gives "".
        /// </summary>
        public string Content
        {
            get
            {
                // A new reader starts at the first byte on every read, so repeated reads give the
                // same text.
                var bufferReader = new BufferReader(ContentBytes);
                string target;
                if (ContentLength < 0)
                {
                    var bytes = new List<byte>();
                    var chunk = bufferReader.ReadBytes(256);
                    while (chunk.Length > 0)
                    {
                        bytes.AddRange(chunk);
                        chunk = bufferReader.ReadBytes(256);
                    }
                    target = Utf8.Decode(bytes.ToArray());
                }
                else
                {
                    target = Utf8.Decode(bufferReader.ReadBytes(ContentLength));
                }
                return target;
            }
        }

        public DataNode GetXml
        {
            // Parses only on the first read; later reads of either property return the stored
            // node.
            get { return _data ?? (_data = new XmlDataNode(this.Content)); }
            private set { _data = value; }
        }

        public DataNode GetJson
        {
            get { return _data ?? (_data = DataNode.ParseJson(this.Content)); }
            private set { _data = value; }
        }
    }
}
