using CalroRa.Helpers;
using MvvmHelpers;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// Which work modes the signed-in worker may use, and the grid rows of the dock and
    /// connections tiles. All of it is set before the page is created.
    /// </summary>
    public class ModeSelectionViewModel : BaseViewModel
    {
        public bool ShowDriverMode { get; set; }
        public bool ShowDockMode { get; set; }
        public int DockPosition { get; set; }
        public int ConnectionsPosition { get; set; }

        string driverLbl;
        public string DriverLbl { get { return driverLbl; } set { SetProperty(ref driverLbl, value, "DriverLbl"); } }
        string dockLbl;
        public string DockLbl { get { return dockLbl; } set { SetProperty(ref dockLbl, value, "DockLbl"); } }
        string connectionsLbl;
        public string ConnectionsLbl { get { return connectionsLbl; } set { SetProperty(ref connectionsLbl, value, "ConnectionsLbl"); } }

        public ModeSelectionViewModel()
        {
            setLabels();
        }

        public void setLabels()
        {
            this.Title = AppHelper.getCurLngLbl("Deliver");
            this.DriverLbl = AppHelper.getCurLngLbl("Driver");
            this.DockLbl = AppHelper.getCurLngLbl("Dock");
            this.ConnectionsLbl = AppHelper.getCurLngLbl("Connections");
        }
    }
}
