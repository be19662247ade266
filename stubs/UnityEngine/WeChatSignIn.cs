// Stand-in for the WeChat sign-in service: a request for it never leaves this machine. The access-token
// request is answered here, with a token and openid made from the code in the request.
using System;
using System.Text;
using System.Text.Json;
using System.Web;

namespace UnityEngine
{
    internal static class WeChatSignIn
    {
        // The answer to a request for the sign-in host, or null for any other URL.
        internal static byte[] Answer(string url)
        {
            Uri uri = new Uri(url);
            if (uri.Host != "api.weixin.qq.com") return null;
            string code = HttpUtility.ParseQueryString(uri.Query)["code"];
            return Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new { access_token = "token-" + code, refresh_token = "refresh-" + code, openid = "openid-" + code }));
        }
    }
}
