using System;
using System.Threading.Tasks;
using CalroRa.Interfaces;
using CalroRa.Models;
using CalroRa.Models.DTOs;
using Xamarin.Forms;

namespace CalroRa.Helpers
{
    /// <summary>
    /// Azure AD sign-in for the active connection, through the platform's IAuthenticator: the
    /// authority, client id and return URI of the connection, with the connection URL as the
    /// resource.
    /// </summary>
    public static class D365AuthHelper
    {
        /// <summary>
        /// A token from the cache when it has one, else an interactive sign-in. Offline, no
        /// sign-in is tried and ErrorMsg is the NotConnected label. A failed interactive sign-in
        /// clears Settings.Authenticated and throws.
        /// </summary>
        public static async Task<AuthenticationResultRespDTO> AuthenticateUser()
        {
            if (!await AppHelper.IsConnected())
                return NotConnected();

            var response = await AuthenticateUserSilent();
            if (response?.AuthenticationResult != null)
                return response;

            var connection = App.ActiveConnection;
            try
            {
                response = await DependencyService.Get<IAuthenticator>().Authenticate(connection.AzureADAuthority,
                    connection.ConnectionURL, connection.AzureADClientId, connection.AzureADReturnURI);
            }
            catch
            {
                Settings.Authenticated = false;
                throw;
            }

            SetAuthenticated(response, true);
            return response;
        }

        /// <summary>
        /// A token from the cache only (refreshed there when needed), without user interaction.
        /// Offline, when the cache cannot help, Settings.Authenticated is left as it was, so
        /// the app keeps working from its local data.
        /// </summary>
        public static async Task<AuthenticationResultRespDTO> AuthenticateUserSilent()
        {
            var connection = App.ActiveConnection;
            AuthenticationResultRespDTO response;
            try
            {
                response = await DependencyService.Get<IAuthenticator>().AuthenticateSilent(connection.AzureADAuthority,
                    connection.ConnectionURL, connection.AzureADClientId);
            }
            catch (Exception ex)
            {
                response = new AuthenticationResultRespDTO { ErrorMsg = ex.Message };
            }

            if (response?.AuthenticationResult == null && !await AppHelper.IsConnected())
                return NotConnected();

            SetAuthenticated(response, false);
            return response;
        }

        static AuthenticationResultRespDTO NotConnected()
        {
            return new AuthenticationResultRespDTO { ErrorMsg = AppHelper.getCurLngLbl("NotConnected") };
        }

        /// <summary>
        /// Records the signed-in user on success. A failed interactive sign-in always signs out;
        /// a failed silent one only when the user was signed in.
        /// </summary>
        static void SetAuthenticated(AuthenticationResultRespDTO response, bool interactive)
        {
            if (response?.AuthenticationResult != null)
            {
                Settings.Authenticated = true;
                Settings.AzureADUserInfo = response.AuthenticationResult.UserInfo;
            }
            else if (interactive || Settings.Authenticated)
            {
                Settings.Authenticated = false;
            }
        }
    }
}
