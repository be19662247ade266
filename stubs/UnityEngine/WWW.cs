// Stand-in for Unity's WWW: fetches the URL with HttpClient in the background; on failure sets error.
// A request for the WeChat sign-in service is answered by its stand-in (WeChatSignIn) instead.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient sClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private volatile bool mDone;
        private byte[] mBytes = Array.Empty<byte>();

        public WWW(string url)
        {
            byte[] answer = WeChatSignIn.Answer(url);
            if (answer != null) { mBytes = answer; mDone = true; }
            else Task.Run(() => Fetch(url));
        }

        private async Task Fetch(string url)
        {
            try
            {
                using HttpResponseMessage response = await sClient.GetAsync(url);
                mBytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
            mDone = true;
        }

        public string error { get; private set; }
        public string text => mDone ? Encoding.UTF8.GetString(mBytes) : "";
        // Nothing is drawn, so the texture is left as it is.
        public void LoadImageIntoTexture(Texture2D texture) { }
        public override bool keepWaiting => !mDone;
        public void Dispose() { }
    }
}
