using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.IdentityModel.Clients.ActiveDirectory;
using Microsoft.IdentityModel.Clients.ActiveDirectory.Extensibility;
using Xamarin.Essentials;

using CalroRa.Droid;
using CalroRa.Interfaces;
using CalroRa.Models.DTOs;

[assembly: Xamarin.Forms.Dependency(typeof(Authenticator))]
namespace CalroRa.Droid
{
    /// <summary>
    /// ADAL sign-in; tokens are kept in a cache file in the personal folder, so a signed-in user stays
    /// signed in across app starts.
    /// </summary>
    public class Authenticator : IAuthenticator
    {
        private static readonly string CacheFile = new FileHelper().GetLocalFilePath("adal.cache");
        private static readonly object CacheLock = new object();
        private static readonly TokenCache Cache = CreateCache();

        /// <summary>
        /// A failed or cancelled sign-in throws ADAL's exception, whose message the sign-in page shows.
        /// </summary>
        public async Task<AuthenticationResultRespDTO> Authenticate(string authority, string resource, string clientId, string returnUri)
        {
            // PromptBehavior.Auto answers from the cache when it can and opens the browser only when
            // no usable token or refresh token is left.
            var authContext = new AuthenticationContext(authority, false, Cache);
            var platformParams = new PlatformParameters(PromptBehavior.Auto, new BrowserWebUi());

            return new AuthenticationResultRespDTO
            {
                AuthenticationResult = await authContext.AcquireTokenAsync(resource, clientId, new Uri(returnUri), platformParams)
            };
        }

        /// <summary>
        /// No cached token for the user is an expected outcome here, so it comes back as ErrorMsg.
        /// </summary>
        public async Task<AuthenticationResultRespDTO> AuthenticateSilent(string authority, string resource, string clientId)
        {
            var respDTO = new AuthenticationResultRespDTO();

            try
            {
                var authContext = new AuthenticationContext(authority, false, Cache);
                respDTO.AuthenticationResult = await authContext.AcquireTokenSilentAsync(resource, clientId);
            }
            catch (Exception ex)
            {
                respDTO.ErrorMsg = ex.Message;
            }

            return respDTO;
        }

        /// <summary>
        /// Forgets every cached token, so the next sign-in opens the browser again.
        /// </summary>
        public void ClearCookies()
        {
            Cache.Clear();
        }

        private static TokenCache CreateCache()
        {
            var cache = new TokenCache();

            cache.BeforeAccess = args =>
            {
                lock (CacheLock)
                {
                    args.TokenCache.DeserializeAdalV3(File.Exists(CacheFile) ? File.ReadAllBytes(CacheFile) : null);
                }
            };
            cache.AfterAccess = args =>
            {
                if (args.TokenCache.HasStateChanged)
                {
                    lock (CacheLock)
                    {
                        File.WriteAllBytes(CacheFile, args.TokenCache.SerializeAdalV3());
                    }
                    args.TokenCache.HasStateChanged = false;
                }
            };

            return cache;
        }

        /// <summary>
        /// Signs in through the device's browser, which follows the sign-in pages until they redirect
        /// to the return URI.
        /// </summary>
        private class BrowserWebUi : ICustomWebUi
        {
            public async Task<Uri> AcquireAuthorizationCodeAsync(Uri authorizationUri, Uri redirectUri)
            {
                var result = await WebAuthenticator.AuthenticateAsync(authorizationUri, redirectUri);

                // ADAL reads the code and state from the redirect URI's query.
                var query = string.Join("&", result.Properties.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
                return new UriBuilder(redirectUri) { Query = query }.Uri;
            }
        }
    }
}
