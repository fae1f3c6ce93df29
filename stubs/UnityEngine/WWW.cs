// Stand-in for Unity's WWW and WWWForm: a real HTTP POST of the form's fields. The setting GAME_SERVER_URL,
// when set, sends the request to that base instead of the host named in the URL.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));

        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    public class WWW
    {
        /// <summary>
        /// Unity's WWW has no timeout, but this stub fails a request that takes over ten seconds
        /// and sets error to the exception's message.
        /// </summary>
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        private readonly Task request;

        public string error { get; private set; }
        public string text { get; private set; } = "";

        public WWW(string url, WWWForm form)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            if (!string.IsNullOrEmpty(server))
            {
                url = server.TrimEnd('/') + new Uri(url).PathAndQuery;
            }
            request = Post(url, form);
        }

        private async Task Post(string url, WWWForm form)
        {
            try
            {
                using HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        // The frame loop waits here, so a request is answered within the frame that waits for it.
        internal void Wait() => request.Wait();
    }
}
