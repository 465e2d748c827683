// The host program, standing in for IIS and the VALRELIO web runtime: listens on 127.0.0.1 and runs each request
// through System.Web (ApplicationHost and a worker request carrying method, headers and body) into the site's handlers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace VALRELIO.Host
{
    public static class Program
    {
        /// <summary>Arguments: [port, default 8080] [site folder, default the folder above this program's bin].</summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            string site = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));
            SiteHost host = SiteHost.Create(site);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("VALRELIO portal host: http://127.0.0.1:{0}/ serving {1}", port, site);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    MemoryStream body = new MemoryStream();
                    context.Request.InputStream.CopyTo(body);
                    string[][] headers = context.Request.Headers.AllKeys.Select(k => new[] { k, context.Request.Headers[k] }).ToArray();
                    SiteResponse response = host.Process(context.Request.HttpMethod, context.Request.Url.AbsolutePath, context.Request.Url.Query.TrimStart('?'), headers, body.ToArray(), port);
                    context.Response.StatusCode = response.Status;
                    if (response.ContentType != null) context.Response.ContentType = response.ContentType;
                    context.Response.OutputStream.Write(response.Body, 0, response.Body.Length);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e.Message);
                }
                finally
                {
                    try { context.Response.Close(); }
                    catch (ObjectDisposedException) { }
                }
            }
        }
    }

    [Serializable]
    public class SiteResponse
    {
        public int Status;
        public string ContentType;
        public byte[] Body;
    }

    /// <summary>The site's application domain, made by System.Web's ApplicationHost.</summary>
    public class SiteHost : MarshalByRefObject
    {
        public static SiteHost Create(string siteFolder)
        {
            return (SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", siteFolder);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public SiteResponse Process(string method, string path, string query, string[][] headers, byte[] body, int port)
        {
            WorkerRequest request = new WorkerRequest(method, path, query, headers, body, port);
            HttpRuntime.ProcessRequest(request);
            request.Done.WaitOne();
            return new SiteResponse { Status = request.Status, ContentType = request.ContentType, Body = request.Output.ToArray() };
        }

        private class WorkerRequest : SimpleWorkerRequest
        {
            private readonly string method;
            private readonly string path;
            private readonly Dictionary<string, string> headers;
            private readonly byte[] body;
            private readonly int port;
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public readonly MemoryStream Output = new MemoryStream();
            public int Status = 200;
            public string ContentType;

            public WorkerRequest(string method, string path, string query, string[][] headers, byte[] body, int port)
                : base(path.TrimStart('/'), query, TextWriter.Null)
            {
                this.method = method;
                this.path = path;
                this.headers = headers.ToDictionary(h => h[0], h => h[1], StringComparer.OrdinalIgnoreCase);
                this.body = body;
                this.port = port;
            }

            public override string GetHttpVerbName() { return method; }
            public override string GetUriPath() { return path; }
            public override string GetRawUrl() { return path + (string.IsNullOrEmpty(GetQueryString()) ? "" : "?" + GetQueryString()); }
            public override string GetServerName() { return "127.0.0.1"; }
            public override string GetLocalAddress() { return "127.0.0.1"; }
            public override int GetLocalPort() { return port; }

            public override string GetKnownRequestHeader(int index)
            {
                if (index == HeaderContentLength) return body.Length.ToString();
                string value;
                return headers.TryGetValue(GetKnownRequestHeaderName(index), out value) ? value : null;
            }

            public override string[][] GetUnknownRequestHeaders()
            {
                return headers.Where(h => GetKnownRequestHeaderIndex(h.Key) < 0).Select(h => new[] { h.Key, h.Value }).ToArray();
            }

            public override string GetUnknownRequestHeader(string name)
            {
                string value;
                return headers.TryGetValue(name, out value) ? value : null;
            }

            public override byte[] GetPreloadedEntityBody() { return body; }
            public override int GetPreloadedEntityBodyLength() { return body.Length; }
            public override int GetTotalEntityBodyLength() { return body.Length; }
            public override bool IsEntireEntityBodyIsPreloaded() { return true; }
            public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

            /// <summary>
            /// The status description is discarded and only the numeric code reaches the client,
            /// unlike IIS, which sends the description in the status line.
            /// </summary>
            public override void SendStatus(int statusCode, string statusDescription) { Status = statusCode; }

            /// <summary>
            /// Only Content-Type is kept; every other known response header, such as Location or
            /// Set-Cookie, is dropped here, unlike IIS, which passes them to the client.
            /// </summary>
            public override void SendKnownResponseHeader(int index, string value)
            {
                if (index == HeaderContentType) ContentType = value;
            }

            public override void SendResponseFromMemory(byte[] data, int length) { Output.Write(data, 0, length); }

            public override void EndOfRequest() { Done.Set(); }
        }
    }
}
