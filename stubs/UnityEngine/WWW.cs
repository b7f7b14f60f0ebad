// Stand-in for Unity's WWW: a real HTTP GET, or POST when it has data, over .NET's HttpClient (which honours http_proxy).
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static HttpClient client = new HttpClient();
        Task request;
        public string text = string.Empty;
        public string error;

        public WWW(string url, byte[] postData = null)
        {
            request = Load(url, postData);
        }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }

        async Task Load(string url, byte[] postData)
        {
            try
            {
                HttpResponseMessage response = postData == null ? await client.GetAsync(url) : await client.PostAsync(url, new ByteArrayContent(postData));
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
    }
}
