/*
 * Backs the page listing saved connection profiles. LoadConnectionsCmd runs LoadConnections, which
 * reads every profile from the local database into ConnectionObsColl and sets the two visibility
 * flags so exactly one of the list and the empty notice shows. The labels are read from the
 * current language by setLabels.
 */
using System;
using System.Threading.Tasks;
using CalroRa.Helpers;
using CalroRa.Models.DB;
using MvvmHelpers;
using Xamarin.Forms;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// The saved connection profiles. Either the list or the empty notice is visible.
    /// </summary>
    public class ConnectionsPageViewModel : BaseViewModel
    {
        public ObservableRangeCollection<ConnectionSettings> ConnectionObsColl { get; }

        /// <summary>
        /// LoadConnections always sets these as opposites after a successful read.
        /// </summary>
        bool connectionsListVisible;
        public bool ConnectionsListVisible { get { return connectionsListVisible; } set { SetProperty(ref connectionsListVisible, value, "ConnectionsListVisible"); } }
        bool noConnectionsVisible;
        public bool NoConnectionsVisible { get { return noConnectionsVisible; } set { SetProperty(ref noConnectionsVisible, value, "NoConnectionsVisible"); } }

        string connectionNameLbl;
        public string ConnectionNameLbl { get { return connectionNameLbl; } set { SetProperty(ref connectionNameLbl, value, "ConnectionNameLbl"); } }
        string setAsActiveLbl;
        public string SetAsActiveLbl { get { return setAsActiveLbl; } set { SetProperty(ref setAsActiveLbl, value, "SetAsActiveLbl"); } }
        string noConnectionsLbl;
        public string NoConnectionsLbl { get { return noConnectionsLbl; } set { SetProperty(ref noConnectionsLbl, value, "NoConnectionsLbl"); } }

        public ConnectionsPageViewModel()
        {
            ConnectionObsColl = new ObservableRangeCollection<ConnectionSettings>();
            setLabels();
        }

        Command loadConnectionsCmd;
        /// <summary>
        /// Created on first use and cached, so the page always binds the same command instance.
        /// </summary>
        public Command LoadConnectionsCmd => loadConnectionsCmd ?? (loadConnectionsCmd = new Command(async () => await LoadConnections()));

        /// <summary>
        /// Reads the profiles from the local database; a load while another runs is dropped.
        /// </summary>
        public async Task LoadConnections()
        {
            // IsBusy is reset in finally, so a failed load does not block the next one.
            if (IsBusy)
                return;
            try
            {
                IsBusy = true;
                // Nothing here is awaited, so the whole load runs before LoadConnections returns.
                var connections = ConnectionSettings.GetConnections();
                ConnectionObsColl.ReplaceRange(connections);
                // Example: zero profiles hide the list and show the notice; on an exception the
                // flags keep their last values.
                ConnectionsListVisible = connections.Count > 0;
                NoConnectionsVisible = !ConnectionsListVisible;
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Sets the page title along with the labels, unlike the connection settings view model.
        /// </summary>
        public void setLabels()
        {
            this.Title = AppHelper.getCurLngLbl("Connections");
            this.ConnectionNameLbl = AppHelper.getCurLngLbl("ConnectionName");
            this.SetAsActiveLbl = AppHelper.getCurLngLbl("SetAsActive");
            this.NoConnectionsLbl = AppHelper.getCurLngLbl("NoConnections");
        }
    }
}
