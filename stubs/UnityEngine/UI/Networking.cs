// Stand-in for Unity's UnityWebRequest (UnityEngine.Networking), written for this project (Unity is not available here).
// A real HTTP GET; SendWebRequest waits for the answer, so a coroutine that yields the operation resumes on the
// next frame whatever the network's speed (the loop never sleeps, so runs stay the same every time).
// hostOverrides (host -> base URL, also read from UNITY_WEBREQUEST_HOST_OVERRIDE="host=http://127.0.0.1:PORT;...")
// sends requests for a host to another base, e.g. a local test server.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        public static Dictionary<string, string> hostOverrides { get; set; } = ReadOverrides(Environment.GetEnvironmentVariable("UNITY_WEBREQUEST_HOST_OVERRIDE"));

        public string url;

        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public long responseCode { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest { url = uri };
        }

        public AsyncOperation SendWebRequest()
        {
            string target = Redirect(url);
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage response = await _client.GetAsync(target))
                    {
                        responseCode = (long)response.StatusCode;
                        downloadHandler.text = await response.Content.ReadAsStringAsync();
                        isHttpError = responseCode >= 400;
                    }
                }
                catch (Exception)
                {
                    isNetworkError = true;
                }
            }).Wait();
            return new AsyncOperation { isDone = true };
        }

        // Holds no native buffers here: the answer is read into managed strings.
        public void Dispose()
        {
        }

        static string Redirect(string url)
        {
            Uri uri;
            string to;
            if (hostOverrides != null && Uri.TryCreate(url, UriKind.Absolute, out uri) && hostOverrides.TryGetValue(uri.Host, out to))
                return to.TrimEnd('/') + uri.PathAndQuery;
            return url;
        }

        static Dictionary<string, string> ReadOverrides(string setting)
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            foreach (string entry in (setting ?? "").Split(';'))
            {
                int eq = entry.IndexOf('=');
                if (eq > 0)
                    map[entry.Substring(0, eq).Trim()] = entry.Substring(eq + 1).Trim();
            }
            return map;
        }
    }
}
