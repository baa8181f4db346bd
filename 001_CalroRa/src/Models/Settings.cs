using CalroRa.Models.DTOs;

using Microsoft.IdentityModel.Clients.ActiveDirectory;

using Newtonsoft.Json;

using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace CalroRa.Models
{
	/// <summary>
	/// Settings
	/// </summary>
	public static class Settings
	{
		/// <summary>
		/// Gets the application settings.
		/// </summary>
		/// <value>The application settings.</value>
		private static ISettings AppSettings => CrossSettings.Current;

        /// <summary>
        /// Gets or sets the authenticated.
        /// </summary>
        /// <value>The authenticated.</value>
        public static bool Authenticated
		{
			// Returns false until a value has been stored on this device.
			get => AppSettings.GetValueOrDefault("Authenticated", false);
			set => AppSettings.AddOrUpdateValue("Authenticated", value);
		}

		/// <summary>
		/// Gets or sets the azure ad user information.
		/// </summary>
		/// <value>The azure ad user information.</value>
		public static UserInfo AzureADUserInfo
		{
			get
			{
				// An empty or whitespace value means nothing is stored; the getter then returns a
				// fresh UserInfo rather than null.
				string azureUserInfoDTO = AppSettings.GetValueOrDefault("AzureADUserInfo", string.Empty);

				// Each read deserializes again, so changing the returned object changes nothing
				// until it is assigned back.
				return string.IsNullOrWhiteSpace(azureUserInfoDTO) ? new UserInfo() : JsonConvert.DeserializeObject<UserInfo>(azureUserInfoDTO);
			}
			// The value is stored as serialized JSON text under "AzureADUserInfo".
			set => CrossSettings.Current.AddOrUpdateValue("AzureADUserInfo", JsonConvert.SerializeObject(value));
		}

		/// <summary>
		/// Gets or sets the active worker identifier.
		/// </summary>
		/// <value>The active worker identifier.</value>
		public static long ActiveWorkerId
		{
			// 0 means no worker has been stored.
			get => AppSettings.GetValueOrDefault("ActiveWorkerId", 0L);
			set => AppSettings.AddOrUpdateValue("ActiveWorkerId", value);
		}

		/// <summary>
		/// Gets or sets the active worker facility.
		/// </summary>
		/// <value>The active worker facility.</value>
		public static long ActiveWorkerFacility
        {
            // 0 means no facility has been stored.
            get => AppSettings.GetValueOrDefault("ActiveWorkerFacility", 0L);
            set => AppSettings.AddOrUpdateValue("ActiveWorkerFacility", value);
        }

		/// <summary>
		/// Gets or sets the google maps key.
		/// </summary>
		/// <value>The google maps key.</value>
		public static string GoogleMapsKey
        {
            // Returns an empty string, not null, when no key is stored.
            get => AppSettings.GetValueOrDefault("GoogleMapsKey", string.Empty);
            set => AppSettings.AddOrUpdateValue("GoogleMapsKey", value);
        }

		/// <summary>
		/// Gets or sets the bing maps key.
		/// </summary>
		/// <value>The bing maps key.</value>
		public static string BingMapsKey
        {
            get => AppSettings.GetValueOrDefault("BingMapsKey", string.Empty);
            set => AppSettings.AddOrUpdateValue("BingMapsKey", value);
        }

		/// <summary>
		/// Gets or sets the google directions key.
		/// </summary>
		/// <value>The google directions key.</value>
		public static string GoogleDirectionsKey
        {
            get => AppSettings.GetValueOrDefault("GoogleDirectionsKey", string.Empty);
            set => AppSettings.AddOrUpdateValue("GoogleDirectionsKey", value);
        }

		/// <summary>
		/// Gets or sets the permissions.
		/// </summary>
		/// <value>The permissions.</value>
		public static SYTATIAMobilePermissionsDTO Permissions
		{
			get
			{
				// Stored as JSON text; an empty or whitespace value yields a fresh default DTO.
				string permissions = AppSettings.GetValueOrDefault("Permissions", string.Empty);

				return string.IsNullOrWhiteSpace(permissions) ? new SYTATIAMobilePermissionsDTO() : JsonConvert.DeserializeObject<SYTATIAMobilePermissionsDTO>(permissions);
			}
			// Replaces the whole stored permissions object; edits to a returned instance only
			// persist when it is assigned back.
			set => CrossSettings.Current.AddOrUpdateValue("Permissions", JsonConvert.SerializeObject(value));
		}
	}
}
