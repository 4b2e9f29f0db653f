// Replacement for the MiniHttpd library (not served on NuGet): an HTTP server on 127.0.0.1 that
// hands each GET to the IFile its Root directory returns for the path, with only the members
// 018 PlanBrowser calls.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Threading;

namespace MiniHttpd
{
    /// <summary>A named node of the served tree.</summary>
    public interface IResource : IDisposable
    {
        string Name { get; }
        IDirectory Parent { get; }
    }

    /// <summary>A directory: gives the files and subdirectories under it by name.</summary>
    public interface IDirectory : IResource
    {
        IFile GetFile(string filename);
        IDirectory GetDirectory(string dir);
        ICollection GetFiles();
        ICollection GetDirectories();
        IResource GetResource(string name);
    }

    /// <summary>A file: answers a request by filling request.Response.</summary>
    public interface IFile : IResource
    {
        void OnFileRequested(HttpRequest request, IDirectory directory);
        string ContentType { get; }
    }

    public class HttpRequest
    {
        internal HttpRequest(NameValueCollection query)
        {
            Query = query;
            Response = new HttpResponse();
        }

        /// <summary>Decoded query string values by name; a missing name gives null.</summary>
        public NameValueCollection Query { get; private set; }

        public HttpResponse Response { get; private set; }
    }

    public class HttpResponse
    {
        public string ContentType { get; set; }

        /// <summary>Body of the answer; sent from its start, whatever its position.</summary>
        public Stream ResponseContent { get; set; }
    }

    public static class ContentTypes
    {
        public static string GetExtensionType(string extension)
        {
            switch ((extension ?? "").TrimStart('.').ToLowerInvariant())
            {
                case "xml": return "text/xml";
                default: return "application/octet-stream";
            }
        }
    }

    public class HttpWebServer : IDisposable
    {
        private readonly int _port;
        private HttpListener _listener;
        private Thread _thread;

        public HttpWebServer(int port)
        {
            _port = port;
        }

        public IDirectory Root { get; set; }

        public void Start()
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add("http://127.0.0.1:" + _port + "/");
            _listener.Start();
            HttpListener listener = _listener;
            _thread = new Thread(() => Listen(listener)) { IsBackground = true, Name = "MiniHttpd" };
            _thread.Start();
        }

        public void Stop()
        {
            HttpListener listener = _listener;
            _listener = null;
            if (listener != null)
            {
                listener.Close();
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private void Listen(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                // Each request gets its own thread, as a handler may wait on the UI.
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                IDirectory dir = Root;
                string[] parts = context.Request.Url.AbsolutePath.Trim('/').Split('/');
                for (int i = 0; i < parts.Length - 1 && dir != null; i++)
                {
                    dir = dir.GetDirectory(Uri.UnescapeDataString(parts[i]));
                }
                IFile file = dir != null ? dir.GetFile(Uri.UnescapeDataString(parts[parts.Length - 1])) : null;
                if (file == null)
                {
                    response.StatusCode = 404;
                    return;
                }

                HttpRequest request = new HttpRequest(context.Request.QueryString);
                file.OnFileRequested(request, dir);
                response.ContentType = request.Response.ContentType ?? file.ContentType;
                Stream content = request.Response.ResponseContent;
                if (content != null)
                {
                    if (content.CanSeek)
                    {
                        content.Position = 0;
                    }
                    content.CopyTo(response.OutputStream);
                }
            }
            catch (Exception)
            {
                response.StatusCode = 500;
            }
            finally
            {
                try { response.Close(); } catch (Exception) { }
            }
        }
    }
}
