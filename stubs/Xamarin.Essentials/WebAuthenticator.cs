// Stand-in for WebAuthenticator of Xamarin.Essentials (assembly Xamarin.Essentials); the served 1.8.1 throws on
// net10.0. It is the device's browser: it opens the sign-in URL and follows the redirects itself, keeping cookies,
// until one leads to the callback URL, whose query and fragment parameters are the result.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Signs in through a web page that ends by redirecting to a callback URL.
    /// </summary>
    public static class WebAuthenticator
    {
        const int MaxRedirects = 20;

        static readonly HttpClient browser = new HttpClient(new HttpClientHandler
        {
            AllowAutoRedirect = false,
            CookieContainer = new CookieContainer()
        });

        /// <summary>
        /// Opens the URL and returns the parameters of the callback URL it is sent to.
        /// </summary>
        public static async Task<WebAuthenticatorResult> AuthenticateAsync(Uri url, Uri callbackUrl)
        {
            Uri current = url;
            for (int hop = 0; hop < MaxRedirects; hop++)
            {
                using (HttpResponseMessage response = await browser.GetAsync(current))
                {
                    int status = (int)response.StatusCode;
                    if (status < 300 || status > 399 || response.Headers.Location == null)
                        throw new HttpRequestException($"{current} answered {status} without sending the browser to {callbackUrl}.");

                    current = new Uri(current, response.Headers.Location);
                }
                if (current.AbsoluteUri.StartsWith(callbackUrl.AbsoluteUri, StringComparison.OrdinalIgnoreCase))
                    return new WebAuthenticatorResult(current);
            }
            throw new HttpRequestException($"More than {MaxRedirects} redirects from {url}.");
        }
    }

    /// <summary>
    /// The parameters of the callback URL a sign-in ended at.
    /// </summary>
    public class WebAuthenticatorResult
    {
        internal WebAuthenticatorResult(Uri callbackUrl)
        {
            foreach (string part in (callbackUrl.Query.TrimStart('?') + "&" + callbackUrl.Fragment.TrimStart('#')).Split('&'))
            {
                if (part.Length == 0)
                    continue;
                int eq = part.IndexOf('=');
                string key = WebUtility.UrlDecode(eq < 0 ? part : part.Substring(0, eq));
                Properties[key] = eq < 0 ? string.Empty : WebUtility.UrlDecode(part.Substring(eq + 1));
            }
        }

        /// <summary>
        /// Gets the parameters by name.
        /// </summary>
        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Gets a parameter, or null when the callback URL has none of that name.
        /// </summary>
        public string Get(string key) => Properties.TryGetValue(key, out string value) ? value : null;
    }
}
