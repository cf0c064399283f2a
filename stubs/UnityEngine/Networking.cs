// Stand-in for UnityEngine.WWW, WWWForm and UnityEngine.Networking.UnityWebRequest (Unity engine), written from the game's calls: real HTTP off the main thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<string> fields = new List<string>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(WebUtility.UrlEncode(fieldName) + "=" + WebUtility.UrlEncode(value));
        }

        public byte[] data
        {
            get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); }
        }
    }

    public class WWW
    {
        readonly Http.Result result = new Http.Result();
        readonly AsyncOperation operation;

        public WWW(string url)
        {
            operation = Http.Start(url, null, null, result);
        }

        public bool isDone
        {
            get { return operation.isDone; }
        }

        public string text
        {
            get { return result.body == null ? "" : Encoding.UTF8.GetString(result.body); }
        }

        public string error
        {
            get { return result.error; }
        }

        public AssetBundle assetBundle
        {
            // Always null in this stub, unlike Unity, where this property builds an AssetBundle
            // from the downloaded bytes.
            get { return null; }
        }
    }

    // Goes through WebRequest.Create, so prefixes a host registers with WebRequest.RegisterPrefix apply.
    internal static class Http
    {
        internal class Result
        {
            public long code;
            public byte[] body;
            public string error;
            public bool networkError;
        }

        internal static AsyncOperation Start(string url, string method, byte[] body, Result result)
        {
            AsyncOperation operation = new AsyncOperation();
            Task.Run(() =>
            {
                try
                {
                    WebRequest request = WebRequest.Create(url);
                    if (method != null)
                        request.Method = method;
                    if (body != null)
                    {
                        request.ContentType = "application/x-www-form-urlencoded";
                        using (Stream s = request.GetRequestStream())
                            s.Write(body, 0, body.Length);
                    }
                    using (WebResponse response = request.GetResponse())
                        Read(response, result);
                }
                catch (WebException e) when (e.Response != null)
                {
                    using (e.Response)
                        Read(e.Response, result);
                    if (result.error == null)
                        result.error = e.Message;
                }
                catch (Exception e)
                {
                    result.error = e.Message;
                    result.networkError = true;
                }
                operation.done = true;
            });
            return operation;
        }

        static void Read(WebResponse response, Result result)
        {
            HttpWebResponse http = response as HttpWebResponse;
            result.code = http != null ? (long)http.StatusCode : 200;
            MemoryStream body = new MemoryStream();
            using (Stream s = response.GetResponseStream())
                s.CopyTo(body);
            result.body = body.ToArray();
            if (result.code >= 400)
                result.error = "HTTP/1.1 " + result.code + " " + (http != null ? http.StatusDescription : "");
        }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        readonly string url, method;
        readonly byte[] body;
        readonly Http.Result result = new Http.Result();
        AsyncOperation operation;

        UnityWebRequest(string url, string method, byte[] body)
        {
            this.url = url;
            this.method = method;
            this.body = body;
            downloadHandler = new DownloadHandler(result);
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest(uri, "POST", formData.data);
        }

        public AsyncOperation Send()
        {
            return operation = Http.Start(url, method, body, result);
        }

        public bool isDone
        {
            get { return operation != null && operation.isDone; }
        }

        public DownloadHandler downloadHandler { get; private set; }

        public string error
        {
            get { return isDone ? result.error : null; }
        }

        public bool isNetworkError
        {
            get { return isDone && result.networkError; }
        }

        public bool isHttpError
        {
            get { return isDone && result.code >= 400; }
        }

        /// <summary>
        /// Empty in this stub, unlike Unity, where Dispose releases the request and its resources.
        /// Here the background task started by Send runs on to completion after Dispose.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class DownloadHandler
    {
        readonly Http.Result result;

        internal DownloadHandler(Http.Result result)
        {
            this.result = result;
        }

        public byte[] data
        {
            get { return result.body; }
        }

        public string text
        {
            get { return result.body == null ? null : Encoding.UTF8.GetString(result.body); }
        }
    }
}
