using System;
using CalroRa.Helpers;

namespace CalroRa.Utils
{
    /// <summary>
    /// Checks of the connection settings a user enters.
    /// </summary>
    public static class AppUtils
    {
        /// <summary>
        /// True for an absolute http or https address.
        /// </summary>
        public static bool IsValidUrl(string url)
        {
            return Uri.TryCreate(url, UriKind.Absolute, out Uri uri)
                && (uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeHttp);
        }

        /// <summary>
        /// Returns "" for a valid Azure AD authority (https with a tenant path, e.g.
        /// https://login.microsoftonline.com/common), else the error text to show.
        /// </summary>
        public static string validateAzureADAuthority(string authority)
        {
            if (Uri.TryCreate(authority?.Trim(), UriKind.Absolute, out Uri uri)
                && uri.Scheme == Uri.UriSchemeHttps
                && uri.AbsolutePath.Trim('/').Length > 0)
            {
                return "";
            }

            return AppHelper.getCurLngLbl("AzureADAuthInvErrorMsg");
        }
    }
}
