using CalroRa.Helpers;
using MvvmHelpers;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// Labels of the dock start page, which offers the activity list or a demand lookup.
    /// </summary>
    public class DockOptionsViewModel : BaseViewModel
    {
        string activityLbl;
        public string ActivityLbl { get { return activityLbl; } set { SetProperty(ref activityLbl, value, "ActivityLbl"); } }
        string demandLbl;
        public string DemandLbl { get { return demandLbl; } set { SetProperty(ref demandLbl, value, "DemandLbl"); } }

        public DockOptionsViewModel()
        {
            setLabels();
        }

        public void setLabels()
        {
            this.Title = AppHelper.getCurLngLbl("Dock");
            this.ActivityLbl = AppHelper.getCurLngLbl("Activity");
            this.DemandLbl = AppHelper.getCurLngLbl("Demand");
        }
    }
}
