/*
 * Backs the page that adds or edits one connection profile. The parameterless constructor starts a
 * fresh profile with preset timeouts and the add title, while the other takes a given profile and
 * uses its name as the title. Both call setLabels for the field labels and then set Title
 * separately, since setLabels leaves Title alone.
 */
using CalroRa.Helpers;
using CalroRa.Models.DB;
using MvvmHelpers;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// Edits one connection profile. The page binds its entries straight to ConnectionSetting, so
    /// a new profile is created when none is given.
    /// </summary>
    public class ConnectionSettingsViewModel : BaseViewModel
    {
        /// <summary>
        /// Plain property: replacing the profile after the page has bound raises no change
        /// notification, so the entries keep showing the old one.
        /// </summary>
        public ConnectionSettings ConnectionSetting { get; set; }

        /// <summary>
        /// The label properties are filled only by setLabels and notify the page when changed.
        /// </summary>
        string connectionNameLbl;
        public string ConnectionNameLbl { get { return connectionNameLbl; } set { SetProperty(ref connectionNameLbl, value, "ConnectionNameLbl"); } }
        string connectionURLLbl;
        public string ConnectionURLLbl { get { return connectionURLLbl; } set { SetProperty(ref connectionURLLbl, value, "ConnectionURLLbl"); } }
        string azureADClientIdLbl;
        public string AzureADClientIdLbl { get { return azureADClientIdLbl; } set { SetProperty(ref azureADClientIdLbl, value, "AzureADClientIdLbl"); } }
        string azureADAuthLbl;
        public string AzureADAuthLbl { get { return azureADAuthLbl; } set { SetProperty(ref azureADAuthLbl, value, "AzureADAuthLbl"); } }
        string azureADRetURILbl;
        public string AzureADRetURILbl { get { return azureADRetURILbl; } set { SetProperty(ref azureADRetURILbl, value, "AzureADRetURILbl"); } }
        string settingsPwdLbl;
        public string SettingsPwdLbl { get { return settingsPwdLbl; } set { SetProperty(ref settingsPwdLbl, value, "SettingsPwdLbl"); } }
        string connDataTimeoutLbl;
        public string ConnDataTimeoutLbl { get { return connDataTimeoutLbl; } set { SetProperty(ref connDataTimeoutLbl, value, "ConnDataTimeoutLbl"); } }
        string connPingTimeoutLbl;
        public string ConnPingTimeoutLbl { get { return connPingTimeoutLbl; } set { SetProperty(ref connPingTimeoutLbl, value, "ConnPingTimeoutLbl"); } }
        string connThemeColorLbl;
        public string ConnThemeColorLbl { get { return connThemeColorLbl; } set { SetProperty(ref connThemeColorLbl, value, "ConnThemeColorLbl"); } }
        string errorReportingLbl;
        public string ErrorReportingLbl { get { return errorReportingLbl; } set { SetProperty(ref errorReportingLbl, value, "ErrorReportingLbl"); } }

        /// <summary>
        /// Adding a connection: the page fills a new, unsaved profile, which opens with working
        /// timeouts (seconds).
        /// </summary>
        public ConnectionSettingsViewModel()
        {
            // Only the two timeouts are preset; every other field keeps the type's default until
            // the page fills it, and nothing is stored here.
            ConnectionSetting = new ConnectionSettings { ConnectionDataTimeout = 30, ConnectionPingTimeout = 5 };
            setLabels();
            this.Title = AppHelper.getCurLngLbl("AddConnection");
        }

        /// <summary>
        /// Editing a saved connection; the title is its name.
        /// </summary>
        public ConnectionSettingsViewModel(ConnectionSettings connectionSetting)
        {
            // No default timeouts are applied here, so the profile keeps the values it was saved
            // with.
            ConnectionSetting = connectionSetting;
            setLabels();
            // A null profile fails on this line with a NullReferenceException, and a profile with
            // an empty name gives an empty title.
            this.Title = connectionSetting.ConnectionName;
        }

        /// <summary>
        /// These pages open before sign-in, when only the cached labels are known.
        /// </summary>
        public void setLabels()
        {
            // Each label key is looked up in the current language, and calling setLabels again
            // refreshes them but not Title.
            this.ConnectionNameLbl = AppHelper.getCurLngLbl("ConnectionName");
            this.ConnectionURLLbl = AppHelper.getCurLngLbl("ConnectionURL");
            this.AzureADClientIdLbl = AppHelper.getCurLngLbl("AzureADClientId");
            this.AzureADAuthLbl = AppHelper.getCurLngLbl("AzureADAuthority");
            this.AzureADRetURILbl = AppHelper.getCurLngLbl("AzureADReturnURI");
            this.SettingsPwdLbl = AppHelper.getCurLngLbl("SettingsPwd");
            this.ConnDataTimeoutLbl = AppHelper.getCurLngLbl("ConnDataTimeout");
            this.ConnPingTimeoutLbl = AppHelper.getCurLngLbl("ConnPingTimeout");
            this.ConnThemeColorLbl = AppHelper.getCurLngLbl("ConnThemeColor");
            this.ErrorReportingLbl = AppHelper.getCurLngLbl("ErrorReporting");
        }
    }
}
