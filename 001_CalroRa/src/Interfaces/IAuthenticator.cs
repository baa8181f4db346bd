using System.Threading.Tasks;
using CalroRa.Models.DTOs;

namespace CalroRa.Interfaces
{
    // this interface is to decouple ADAL.NET from the View models (via callback function parameter)
    public interface IAuthenticator
    {
        /// <summary>
        /// Interactive sign-in; needs a returnUri, unlike the silent path.
        /// </summary>
        Task<AuthenticationResultRespDTO> Authenticate(string authority, string resource, string clientId, string returnUri);

        /// <summary>
        /// Tries sign-in without user interaction, from cached state.
        /// </summary>
        Task<AuthenticationResultRespDTO> AuthenticateSilent(string authority, string resource, string clientId);

        void ClearCookies();
    }
}
