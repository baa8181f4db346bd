using CalroRa.Helpers;
using CalroRa.Models.DTOs;
using MvvmHelpers;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// The paired activities section of the handling unit inquiry. The control reads the list
    /// once, so it exists from the start and is only filled later.
    /// </summary>
    public class HUInquiryPairedActivitiesDataCommonViewModel : BaseViewModel
    {
        public ObservableRangeCollection<ActivityDTO> PairedActivityList { get; }

        string activityIdLbl;
        public string ActivityIdLbl { get { return activityIdLbl; } set { SetProperty(ref activityIdLbl, value, "ActivityIdLbl"); } }
        string statusIdLbl;
        public string StatusIdLbl { get { return statusIdLbl; } set { SetProperty(ref statusIdLbl, value, "StatusIdLbl"); } }

        public HUInquiryPairedActivitiesDataCommonViewModel()
        {
            PairedActivityList = new ObservableRangeCollection<ActivityDTO>();
            setLabels();
        }

        public void setLabels()
        {
            this.ActivityIdLbl = AppHelper.getCurLngLbl("Activity");
            this.StatusIdLbl = AppHelper.getCurLngLbl("Status");
        }
    }
}
