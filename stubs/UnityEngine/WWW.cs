// Stand-in for Unity's WWW and WWWForm: real HTTP through HttpClient, which takes its proxy from http_proxy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }

    public class WWW
    {
        static readonly HttpClient _Client = new HttpClient(new HttpClientHandler { Proxy = Proxy(), UseProxy = Proxy() != null }) { Timeout = TimeSpan.FromSeconds(10) };
        static readonly List<WWW> _Pending = new List<WWW>();
        readonly Task _Task;

        public string text { get; private set; } = "";
        public string error { get; private set; }

        static System.Net.WebProxy Proxy()
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy");
            return string.IsNullOrEmpty(proxy) ? null : new System.Net.WebProxy(proxy);
        }

        public WWW(string url) : this(url, (WWWForm)null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            HttpRequestMessage request = new HttpRequestMessage(form != null && form.Fields.Count > 0 ? HttpMethod.Post : HttpMethod.Get, url);
            if (request.Method == HttpMethod.Post)
            {
                request.Content = new FormUrlEncodedContent(form.Fields);
            }
            _Task = Send(request);
            lock (_Pending)
            {
                _Pending.Add(this);
            }
        }

        async Task Send(HttpRequestMessage request)
        {
            try
            {
                HttpResponseMessage response = await _Client.SendAsync(request);
                byte[] bytes = await response.Content.ReadAsByteArrayAsync();
                text = Encoding.UTF8.GetString(bytes);
                if (!response.IsSuccessStatusCode)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (HttpRequestException e)
            {
                SocketException socket = e.InnerException as SocketException;
                error = socket != null && socket.SocketErrorCode == SocketError.HostNotFound || e.HttpRequestError == HttpRequestError.NameResolutionError
                    ? "Cannot resolve destination host" : "Cannot connect to destination host";
            }
            catch (TaskCanceledException)
            {
                error = "Request timeout";
            }
        }

        public bool isDone
        {
            get { return _Task.IsCompleted; }
        }

        internal static void WaitForPending(int seconds = 15)
        {
            WWW[] pending;
            lock (_Pending)
            {
                pending = _Pending.ToArray();
                _Pending.Clear();
            }
            Task.WaitAll(pending.Select(w => w._Task).ToArray(), TimeSpan.FromSeconds(seconds));
        }

        internal static void Get(string url)
        {
            new WWW(url)._Task.Wait(TimeSpan.FromSeconds(15));
        }
    }
}
