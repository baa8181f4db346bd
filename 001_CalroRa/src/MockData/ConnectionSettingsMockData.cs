using CalroRa.Models.DB;
using CalroRa.Utils;

namespace CalroRa.MockData
{
    /// <summary>
    /// Connection profiles for test runs.
    /// </summary>
    public class ConnectionSettingsMockData
    {
        /// <summary>
        /// The "Loon" profile, filled by buildLoonMockData.
        /// </summary>
        public ConnectionSettings loonMockConnection;

        /// <summary>
        /// Builds the "Loon" profile: the local server stand-in and its sign-in, active, not
        /// stored in the database. The authority is an /adfs one, the kind ADAL uses without
        /// asking Azure AD's instance discovery first.
        /// </summary>
        public void buildLoonMockData()
        {
            loonMockConnection = new ConnectionSettings
            {
                ConnectionName = "Loon",
                ConnectionURL = "https://localhost:44365",
                AzureADAuthority = "https://localhost:44365/adfs",
                AzureADClientId = "6f1c2a3e-4b5d-4e6f-8a9b-0c1d2e3f4a5b",
                AzureADReturnURI = "calrora://auth",
                ConnectionColorTheme = Constants.DefaultThemeColor,
                ConnectionDataTimeout = 60,
                ConnectionPingTimeout = 10,
                ActiveConnection = true,
                EnableErrorReporting = false
            };
        }
    }
}
