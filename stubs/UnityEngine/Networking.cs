// Stand-in for the Unity engine's UnityWebRequest (not the engine): a real HTTP GET through .NET's HttpClient, which
// honours the standard proxy variables (http_proxy), with only the members that this project calls.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private string _url;
        private HttpClient _client = new HttpClient();

        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Get(string url)
        {
            return new UnityWebRequest { _url = url };
        }

        /// <summary>
        /// Each call starts a new GET and sends it again; Unity throws InvalidOperationException
        /// when a request that was already sent is sent a second time.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            return new UnityWebRequestAsyncOperation(Send());
        }

        private async Task Send()
        {
            try
            {
                using (HttpResponseMessage response = await _client.GetAsync(_url))
                {
                    downloadHandler.text = await response.Content.ReadAsStringAsync();
                    if ((int)response.StatusCode >= 400)
                    {
                        isHttpError = true;
                        error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
        }

        public void Dispose()
        {
            _client.Dispose();
        }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        private Task _request;

        internal UnityWebRequestAsyncOperation(Task request)
        {
            _request = request;
        }

        public override bool isDone { get { return _request.IsCompleted; } }
    }
}
